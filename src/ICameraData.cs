/*
 * Read-only contract: implementers expose isValid, a CameraType and a CameraData through getters
 * only.
 */
using UnityEngine;

internal interface ICameraData
{
    bool isValid
    {
        get;
    }

    CameraType getType
    {
        get;
    }

    CameraData getData
    {
        get;
    }
}
