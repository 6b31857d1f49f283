/// <summary>
/// Menu panel ids; UiPanelLevelList reports LevelList as its Type.
/// </summary>
public enum UiMenuManagerType {
	LevelList=0
}
