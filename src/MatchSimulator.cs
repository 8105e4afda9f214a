using UnityEngine;

public class MatchSimulator
{
}
