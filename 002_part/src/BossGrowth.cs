/// <summary>
/// Boss damage and hp growth by boss count, read by RuntimeProfile.SetDMGBlood through getAutoAdd.
/// </summary>
public class BossGrowth
{
	public int initDmg = 20;
	public int initDmgAdd = 5;
	public int dmgAddAdd = 1;
	public int dmgAddInterval = 3;
	public int dmgAddMax = 10;
	public int dmgStopLevel = 20;
	public int initHp = 2000;
	public int initHpAdd = 500;
	public int hpAddAdd = 100;
	public int hpAddInterval = 3;
	public int hpAddMax = 1000;
	public int hpStopLevel = 20;
}
