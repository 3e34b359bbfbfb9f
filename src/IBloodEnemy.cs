/// <summary>
/// Contract for SetBloodEnemy, given numbDescrease, the attacker's StatePlayer and an effect
/// position.
/// </summary>
public interface IBloodEnemy
{
    void SetBloodEnemy(int numbDescrease, StatePlayer stateAttack,UnityEngine.Vector3 posEffect);
}
