using UnityEngine;

/// <summary>
/// Keeps a game's score, its tickets earned and its run of continuous hits, and the saved total tickets and best score.
/// Sits on the GameManager object; the last one to wake is ScoreManager.instance.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance = null;

    private const string TOTAL_TICKET_KEY = "TotalTicket";
    private const string HIGHEST_SCORE_KEY = "HighestScore";

    private int mTotalScore = 0;
    private int mCurrentTicket = 0;
    private int mContinuousHit = 0;
    private bool mHighestScoreCondition = false;

    void Awake()
    {
        instance = this;
        EventManager.GameStart += GameStart;
    }

    void OnDestroy()
    {
        EventManager.GameStart -= GameStart;
    }

    public static ScoreManager GetInsTnce()
    {
        return instance;
    }

    /// <summary>
    /// A new game: score, tickets earned and continuous hits start at 0.
    /// </summary>
    private void GameStart()
    {
        mTotalScore = 0;
        mCurrentTicket = 0;
        mContinuousHit = 0;
    }

    /// <summary>
    /// Adds the points the hole's name starts with ("50score" 50, "100scorel" 100). The power-up changes nothing.
    /// </summary>
    public void CalculateScore(string pHoleName, gePowerUpType pPowerUpType)
    {
        int liPoints = 0;
        for (int i = 0; pHoleName != null && i < pHoleName.Length && char.IsDigit(pHoleName[i]); i++)
        {
            liPoints = liPoints * 10 + (pHoleName[i] - '0');
        }
        mTotalScore += liPoints;
    }

    public void AddExtraPoint(int pPoints)
    {
        mTotalScore += pPoints;
    }

    public void AddCurentExtarTicket(int pTickets)
    {
        mCurrentTicket += pTickets;
    }

    /// <summary>
    /// At game over: one ticket for every 10 points joins the tickets earned, which join the saved total.
    /// </summary>
    public void CalculateTicket()
    {
        mCurrentTicket += mTotalScore / 10;
        AddExtraTicket(mCurrentTicket);
    }

    public int GetTotalTicket()
    {
        return PlayerPrefs.GetInt(TOTAL_TICKET_KEY, 0);
    }

    /// <summary>
    /// Adds to the saved total; a cost comes as a negative number.
    /// </summary>
    public void AddExtraTicket(int pTickets)
    {
        PlayerPrefs.SetInt(TOTAL_TICKET_KEY, GetTotalTicket() + pTickets);
    }

    public void ReduceTicket(int pTickets)
    {
        PlayerPrefs.SetInt(TOTAL_TICKET_KEY, GetTotalTicket() - pTickets);
    }

    public int GetCurrentTicket()
    {
        return mCurrentTicket;
    }

    public int GetTotalScore()
    {
        return mTotalScore;
    }

    /// <summary>
    /// A score above the saved best becomes the best: saved, flagged, and its sound played.
    /// </summary>
    public void ChkForHeighestScore()
    {
        if (mTotalScore > GetHighestScore())
        {
            PlayerPrefs.SetInt(HIGHEST_SCORE_KEY, mTotalScore);
            mHighestScoreCondition = true;
            AudioManager.instance.OnHighestScore();
        }
    }

    public int GetHighestScore()
    {
        return PlayerPrefs.GetInt(HIGHEST_SCORE_KEY, 0);
    }

    public bool GetHighestScoreCondition()
    {
        return mHighestScoreCondition;
    }

    public void SetHighestScoreCondition(bool pCondition)
    {
        mHighestScoreCondition = pCondition;
    }

    public int GetContinuousHit()
    {
        return mContinuousHit;
    }

    /// <summary>
    /// true adds one hit to the run; false ends the run at 0.
    /// </summary>
    public void IncreaseContinuousHitCount(bool pHit)
    {
        mContinuousHit = pHit ? mContinuousHit + 1 : 0;
    }
}
