using UnityEngine;

public class PopUpCounter : MonoBehaviour
{
    /// <summary>
    /// Set when a level returns to the menu, so the menu shows its pop-up.
    /// </summary>
    public static bool ispopupshow;
}
