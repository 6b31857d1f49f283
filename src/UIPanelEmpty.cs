using MUI;
using UnityEngine;

/// <summary>
/// Placeholder panel with no content whose Type is Empty.
/// </summary>
public class UIPanelEmpty : MView<UIGamePlayManagerType>
{
    public override UIGamePlayManagerType Type => UIGamePlayManagerType.Empty;
}
