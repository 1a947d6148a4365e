/// <summary>
/// Reset garage values.
/// </summary>
using UnityEngine;

/// <summary>
/// Has no members and so does nothing when attached.
/// </summary>
public class ResetGarageValues : MonoBehaviour 
{
}
