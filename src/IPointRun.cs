/// <summary>
/// Contract with Add and Minus, each given a starting number and an amount.
/// </summary>
public interface IPointRun
{
    void Add(int numberBegin, int numberAdd);

    void Minus(int numberBegin,int numberMinus);
}
