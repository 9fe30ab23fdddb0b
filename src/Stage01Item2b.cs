using UnityEngine;

/// <summary>
/// The other fixed scenery piece of stage 01, on the prefab Stg01_02c. Like Stage01Item2a it stays
/// where the prefab puts it, and Initialize only switches it on.
/// </summary>
public class Stage01Item2b : Stage01Item2a {
}
