using UnityEngine;

/// <summary>
/// Selects an instrument both in PlayerState and on the player's ChangeInstrument.
/// </summary>
public class SelectInstrument : MonoBehaviour
{
    public ChangeInstrument ci;

    public void Select(int id)
    {
        PlayerState.SetInstrument(id);
        ci.Change(id);
    }
}
