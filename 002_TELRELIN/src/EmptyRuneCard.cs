/*
 * Creates a rune card from the GodDoorWnd RuneCard prefab, places it under the given parent at a
 * local position, gives it a fixed numeric name and switches it to its empty state.
 */
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using System;
using UnityEngine;

public class EmptyRuneCard
{
    public RuneCard m_EmptyCard;

    public EmptyRuneCard(GameObject Parent, Vector3 Pos)
    {
        this.m_EmptyCard = (UnityEngine.Object.Instantiate(Resources.Load("OOMGUI/GodDoorWnd/RuneCard")) as GameObject).GetComponent<RuneCard>();
        this.m_EmptyCard.gameObject.transform.parent = Parent.transform;
        this.m_EmptyCard.gameObject.transform.localPosition = Pos;
        this.m_EmptyCard.gameObject.name = "999999999";
        this.m_EmptyCard.SetEmpty(true);
    }
}
