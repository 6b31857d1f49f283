/// <summary>
/// Contract for objects that can be switched on and off.
/// </summary>
interface IActivator{
	void Activate();
	void Deactivate();
}
