using UnityEngine;

public partial class AttackAIManager{
}
