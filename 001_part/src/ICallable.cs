/// <summary>
/// Something that basic.weakCall can reach by method name.
/// </summary>
public interface ICallable
{
    void call(string name, params object[] objz);
    void call(string name);
}
