using UnityEngine;

public class AIPlayerFunction
{
}
