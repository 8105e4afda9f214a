using UnityEngine;

public class ResourceCacheManager
{
}
