/*
 * A screen that runs the base Init on start and ignores every selection in every state.
 */
using UnityEngine;

public class EmptyScreen : GUIItemsManager
{
    public GUIText _TotalTicketText;

    private ScoreManager mScoreManager;

    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnSubScreenSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled) { return; }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled || _screenManager == null) { return; }
    }
}
