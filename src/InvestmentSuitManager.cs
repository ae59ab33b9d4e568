using UnityEngine;

/// <summary>
/// The minerals the player has put into suits at the shrines.
/// </summary>
public class InvestmentSuitManager : MonoBehaviour
{
    private static InvestmentSuitManager _instance;
    public static InvestmentSuitManager Instance { get { return _instance; } }

    [SerializeField]
    private int _investedMinerals;
    public int InvestedMinerals { get { return _investedMinerals; } }

    private void Awake()
    {
        _instance = this;
    }

    public void ResetInvestments()
    {
        _investedMinerals = 0;
    }
}
