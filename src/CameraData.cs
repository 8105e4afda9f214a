using UnityEngine;

public class CameraData
{
}
