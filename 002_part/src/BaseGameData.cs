/// <summary>
/// The game's balance data.
/// </summary>
public class BaseGameData
{
	static BaseGameData _instance;

	/// <summary>
	/// Creates the one shared instance on the first call; later calls return that same object, so
	/// changes to its tables are seen everywhere.
	/// </summary>
	public static BaseGameData INSTANCE()
	{
		if (_instance == null) {
			_instance = new BaseGameData();
		}
		return _instance;
	}

	public EnemyBlood bloods = new EnemyBlood();

	public EnemyDMG damage = new EnemyDMG();

	public BossGrowth boss = new BossGrowth();
}
