using UnityEngine;

public class AutoFormationData
{
}
