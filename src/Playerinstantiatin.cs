using UnityEngine;

/// <summary>Marks each car of the garage; Menupage counts them.</summary>
public class Playerinstantiatin : MonoBehaviour
{
}
