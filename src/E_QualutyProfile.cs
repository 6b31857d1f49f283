/// <summary>
/// Device quality tiers; Fx_Cloud keeps its clouds still on Low.
/// </summary>
public enum E_QualutyProfile{ Low, High }
