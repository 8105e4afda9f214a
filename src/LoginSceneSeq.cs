/*
 * Names the login scene steps; None is -1, so HiveInit starts at zero.
 */
using UnityEngine;
using com.ootii.Messages;
using System.Security.Cryptography;



public enum LoginSceneSeq
{
    None = -1,

    HiveInit,
    CDNCheck,
    PatchResources,
    PatchComplete,
    IAPInit,
    ServerConnect,
    HiveLogin,
    AccountLogin,

    Error,

    End,
}
