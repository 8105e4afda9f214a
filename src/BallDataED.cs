/*
 * Holds a copy of a BallData record in public fields, so it can be viewed or edited on a scene
 * object. SetData copies each field across one by one.
 */
using UnityEngine;

public class BallDataED : MonoBehaviour 
{
    public int uID;
    
    public string dataName;
    public int count;

    public Vector3[] SPMax;
    public Vector3[] SPMin;

    public float inTime;        
    public float outTime;       

    public float minSpeed;      
    public float maxSpeed;      

    public float throwViewThrowRatio;   
    public float hitViewThrowRatio;     

	public BallDataED() { }

    public void SetData(BallData data)
    {
        uID = data.uID;

        dataName = data.dataName;
        count = data.count;

        // These are array references, so this object and the source BallData share the same SPMax
        // and SPMin arrays.
        SPMax = data.SPMax;
        SPMin = data.SPMin;

        inTime = data.inTime;
        outTime = data.outTime;

        minSpeed = data.minSpeed;
        maxSpeed = data.maxSpeed;

        throwViewThrowRatio = data.throwViewThrowRatio;
        hitViewThrowRatio = data.hitViewThrowRatio;
    }
}
