using UnityEngine;

public class PurchaseCoins : MonoBehaviour
{
    public GameObject IncreaseTimePanel;

    /// <summary>
    /// Shows or hides the offer of extra time for coins.
    /// </summary>
    public void IncreaseTimeAct(bool show)
    {
        IncreaseTimePanel.SetActive(show);
    }
}
