/// <summary>
/// A pickup the ship can touch; Player calls OnCollected when it does.
/// </summary>
public interface ICollectable
{
    void OnCollected();
}
