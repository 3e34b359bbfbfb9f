/*
 * Holds one entry of a level's enemy list as filled in by ReadJsonLevel: typeEnemy, numberEnemy,
 * life and intelligent.
 */
namespace Assets.Play.Scripts.ReadFile
{
	public struct Enemy
	{
		public int typeEnemy;
		public int numberEnemy;
		public int life;
		public int intelligent;

		public Enemy(int _typeEnemy, int _numberEnemy, int _life, int _intelligent)
		{
			typeEnemy = _typeEnemy;
			numberEnemy = _numberEnemy;
			life = _life;
			intelligent = _intelligent;
		}
	}
}
