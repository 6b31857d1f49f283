/// <summary>
/// Sequenced sound ids from 1, covering movement, voice and combat sounds.
/// </summary>
public enum Sfx_Sequence{ /*0*/ Run_Grass = 1, Run_Rock, Run_Other, Jump, Swipe, JumpLand, AttackWhoosh, V_Jump, V_Attack, V_GetHurt, V_AfterKillLaugh, EnnemyKilled, CollectPowerUp }
