/// <summary> Something the player can interact with, such as a port. </summary>
public interface IInteractable
{
	void Interact();
}
