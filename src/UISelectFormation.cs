using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no fields or behaviour.
/// </summary>
public class UISelectFormation : MonoBehaviour
{

}
