/// <summary>
/// Contract, declared as IitemShadow, with one parameterless SetUpShadow method.
/// </summary>
public interface IitemShadow
{
    void SetUpShadow();
}
