/// <summary>
/// Tutorial steps in declaration order, from stepA through stepJump4.
/// </summary>
public enum E_TutorialStep{ stepA, stepJump1, stepJump2, stepChangeDirection, stepAttack, stepJump3, stepJump4 }
