/// <summary>
/// A unit that belongs to a room (SmallScene).
/// </summary>
public interface IInSmallScene
{
    SmallScene getSmallScene();
}
