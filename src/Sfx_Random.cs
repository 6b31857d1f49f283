/// <summary>
/// Randomized sound ids from 1; LightBolt plays with each sky flash.
/// </summary>
public enum Sfx_Random{ /*0*/ V_Killed = 1, LightBolt }
