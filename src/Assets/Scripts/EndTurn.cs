/*
 * Hands the turn to the enemy by setting EnemyTurn on each fight manager component found on
 * fightManager, whether triggered by a click or a direct call.
 */
using UnityEngine;

public class EndTurn : MonoBehaviour
{
    public GameObject fightManager;

    private void OnMouseDown()
    {
        EndTurnClick();
    }

    public void EndTurnClick()
    {
        // Each check stands alone, so several managers on one object all get flagged.
        if (fightManager.TryGetComponent(out PortfolioFightManage p))
        {
            fightManager.GetComponent<PortfolioFightManage>().EnemyTurn = true;
        }

        if (fightManager.TryGetComponent(out AheadFightManage a))
        {
            fightManager.GetComponent<AheadFightManage>().EnemyTurn = true;
        }

        if (fightManager.TryGetComponent(out RoadFightManage r))
        {
            fightManager.GetComponent<RoadFightManage>().EnemyTurn = true;
        }

        if (fightManager.TryGetComponent(out YouFightManage y))
        {
            fightManager.GetComponent<YouFightManage>().EnemyTurn = true;
        }
    }
}
