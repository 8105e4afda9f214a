/*
 * Plain data for one grade row: id, min-max range, grade, color, alpha.
 */
using UnityEngine;

public class PlayerDefinePositionGradeData
{
    public int uID = 0;
    public int min = 0;
    public int max = 0;
    public string grade = null;
    public int colorNo = 0;
    public float alpha = 0.0f;
}
