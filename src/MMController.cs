using UnityEngine;

public class MMController : MonoBehaviour
{
    /// <summary>
    /// Set when a level returns to the menu, so the menu opens straight on level selection.
    /// </summary>
    public static bool DirectLS;
}
