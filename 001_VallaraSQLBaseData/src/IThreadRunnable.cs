/// <summary>
/// Contract for a unit of work exposed as one parameterless Run method.
/// </summary>
public interface IThreadRunnable
{
    void Run();
}
