using UnityEngine;

public class PlayerHash
{
}
