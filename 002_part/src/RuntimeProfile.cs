/*
 * Holds static per-mission combat state: player and enemy stats, mission counters and combo
 * fields. SetDMGBlood resets the counters and computes health and damage for each enemy type from
 * the level through getAutoAdd, then scales them by enemyAddOn percentages. ZombieAttack sends a
 * hit either to the mercenary or to changeBlood. changeBlood takes armour first, then health,
 * fails the level at zero and refreshes the top bar.
 */
using System;
using UnityEngine;

public class RuntimeProfile
{
    public static int coinReward;

    public static int experience;

    public static int currentGunID;

    public static float playerBlood = 0;

    public static float[] enemyBlood;

    public static float[] enemyDamage;

    public static float bossHp;

    public static float bossDMG;

    public static float bursterDMG;

    public static int comboNum = 0;

    public static float comboTime = 0f;

    //------------------Mission Complete------------
    public static bool isMissionComplete = false;

    public static int missionEnemyKill = 0;

    public static int missionBossKill = 0;

    public static int missionHeadShot = 0;

    public static int missionCrits = 0;

    public static int missionEnemyHeadshot = 0;

    public static int missionBossHeadshot = 0;

    public static int missionBulletCost = 0;

    public static int missionGrenadeCost = 0;

    public static int missionBloodboxCost = 0;

    public static int missionAttacked = 0;

    //Additionals
    public static bool[] additionIsEquiped = null;
	
	public static void SetDMGBlood()
	{
        additionIsEquiped = Profile.additional_isEquiped;
        //------------------Mission Complete------------
        isMissionComplete = false;
        missionEnemyKill = 0;
        missionBossKill = 0;
        missionHeadShot = 0;
        missionCrits = 0;
        missionEnemyHeadshot = 0;
        missionBossHeadshot = 0;
        missionBulletCost = 0;
        missionGrenadeCost = 0;
        missionBloodboxCost = 0;
        missionAttacked = 0;

        coinReward = 0;
        experience = 0;

        int[] data = Constants.GetLevelInfomation();
        
        float levelRate = 1f;
        if (StageDataManager.selectData.levelAglusType == LevelAglusType.LEVEL_RANDOM_LINE)
        {
            levelRate = 0.8f;
        }
		// Each of the 13 entries is a percentage of the growth value. For example, bloodAdded 200,
		// enemyAddOn 150 and levelRate 0.8 give 240.
		EnemyBlood b = BaseGameData.INSTANCE().bloods;
        enemyBlood = new float[13];
		var currentLevel = data[0];
		// When the interval is above 1, passing init minus the first step as start makes level 1
		// come out as exactly init.
		int bloodAdded = RuntimeProfile.getAutoAdd (b.initBlood - b.addedBlood, 
		                                            b.addedBlood,
		                                            b.addAddedAdd,
		                                            b.addAddedInterval,
		                                            b.addAddedMax,
		                                            currentLevel,
		                                            b.stopLevel);
        for (int i = 0; i < enemyBlood.Length; i++)
        {
            enemyBlood[i] = levelRate * bloodAdded * b.enemyAddOn[i] / 100f;
        }
		EnemyDMG dmg = BaseGameData.INSTANCE ().damage;
        enemyDamage = new float[13];
		var dmgAdded = RuntimeProfile.getAutoAdd (dmg.initDmg - dmg.initDmgAdd, dmg.initDmgAdd, dmg.DmgMegaAdd, dmg.DmgAddInterval, dmg.DmgAddMax, currentLevel, dmg.stopLevel);
        for (int i = 0; i < enemyDamage.Length; i++)
        {
            enemyDamage[i] = levelRate * dmgAdded * dmg.enemyAddOn[i] / 100f;
        }
        // Burster damage uses the growth value without applying levelRate.
        bursterDMG = dmgAdded * dmg.bursterDamage/100f;

		BossGrowth boss = BaseGameData.INSTANCE ().boss;
        // Boss stats grow with CrkProfile.BossNumber, not with the stage level.
        currentLevel = CrkProfile.BossNumber;
		bossDMG = RuntimeProfile.getAutoAdd (boss.initDmg - boss.initDmgAdd, boss.initDmgAdd, boss.dmgAddAdd, boss.dmgAddInterval, boss.dmgAddMax, currentLevel, boss.dmgStopLevel);
		bossHp =  RuntimeProfile.getAutoAdd (boss.initHp - boss.initHpAdd, boss.initHpAdd, boss.hpAddAdd, boss.hpAddInterval, boss.hpAddMax, currentLevel, boss.hpStopLevel);
	}

    public static bool IsEquip(int index)
    {
        return additionIsEquiped[index];
    }
    
    /// <summary>
    /// Returns the value at step x on a line. For example, start 5, startV 3 and x 4 give 14.
    /// </summary>
    public static int getLinearIncrease(int start, int startV,int x)
    {
        return (x - 1) * startV + start;
    }

    public static int getLinearIncrease(int start, int startV, int x, int max)
    {
        int result = getLinearIncrease(start, startV, x);
        if (result > max)
        {
            result = max;
        }
        return result;
    }

	/// <summary>
	/// Adds a step for each level from 1 to min(level, stopLevel); the step grows by added every
	/// duration levels and is capped at maxAddPerLevel. Example with start 100, startV 10, added 5,
	/// duration 2, max 20 and level 3: the values are 110, then 125, then 140. A level of 0 or less
	/// returns start, and a duration of 0 throws on the modulo.
	/// </summary>
	public static int getAutoAdd(int start,int startV,int added,int duration, int maxAddPerLevel, int level, int stopLevel){
		int r = start;
		int baseAdd = start;
		int add = startV;

		int lastLevel = level > stopLevel ? stopLevel:level;
		for (int i=1;i<=lastLevel;i++){
			if ((i % duration) == 0 && i != 0) 
			{
				add += added;
				if (add > maxAddPerLevel) 
				{
					add = maxAddPerLevel;
				}
				r = baseAdd + add; 
			} 
			else 
			{
				r = baseAdd + add; 
			}
			baseAdd=r;
		}
		return r;
	}

    public static void ZombieAttack(float dmg, Vector3 position, String attackFrameName, AbsEnemy enemy)
    {
		bool hasMer = false;
		if (Mercenary.INSTANCE != null) 
		{
			if(Mercenary.INSTANCE.currentHp > 0)
			{
				// The mercenary takes the hit only while its hp is positive and the enemy's left
				// value is below 0.1.
				if(enemy.left < 0.1f)
				{
					hasMer = true;
				}
			}
		}

		if (hasMer) 
		{
			Mercenary.INSTANCE.CutHp(dmg);
		} 
		else 
		{
			missionAttacked++;
			enemy.ShowCornerEffect();

			enemy.ShowMarkEffect(attackFrameName);
			RuntimeProfile.changeBlood(dmg);
			GameAudioAssist.PlayZombieAttack(enemy);
		}


       
    }

    /// <summary>
    /// The sign of damage is ignored, so this always deals damage. Unless armor is locked, armor
    /// absorbs first and only the overflow reaches playerBlood.
    /// </summary>
    public static void changeBlood(float damage)
    {
        if (Profile.isArmorLocked)
        {
            playerBlood -= Mathf.Abs(damage);
            GameAudioAssist.PlayHeroHurt(true);
        }
        else
        {
            GameAudioAssist.PlayHeroHurt(false);
            // Damage 50 against armour 20 takes 30 from health and empties the armour. Damage 15
            // leaves 5 armour, and the int cast drops fractions.
            if (Mathf.Abs(damage) > Profile.armorBlood)
            {
                playerBlood -= Mathf.Abs(damage) - Profile.armorBlood;
                Profile.armorBlood = 0;
            }
            else
            {
                Profile.armorBlood -= (int)Mathf.Abs(damage);
            }
        }
        // The tutorial clamp runs before the failure check, so health can never fall below 30
        // during the tutorial.
        if (playerBlood <= 40)
        {
            InGameRoot.instance.inGameUI.topbar.StartBloodDamp();
        }
        if (CInGameTutorial.isTutorial && playerBlood < 30)
        {
            playerBlood = 30;
        }
        if (playerBlood <= 0)
        {
            InGameRoot.instance.levelManager.currentLevel.Failed();
        }
        RuntimeProfile.RefreshPlayerbloodAndArmorBlood();
    }

    public static void RefreshPlayerbloodAndArmorBlood()
    {
		
		InGameRoot.instance.inGameUI.topbar.SetPlayerBlood(playerBlood);

        // Locked armour shows as empty. Otherwise the bar shows the remaining armour as a fraction
        // of the full value for the armour level.
        if (Profile.isArmorLocked)
        {
            InGameRoot.instance.inGameUI.topbar.SetArmor(0f);
        }
        else
        {
            float armorBlood = Constants.ArmorBlood(Profile.armorLevel);
            InGameRoot.instance.inGameUI.topbar.SetArmor(Profile.armorBlood / armorBlood);
        }
		// Mercenary displays refresh only when mercenary_current is not -1.
		if (Profile.mercenary_current != -1) 
		{
			InGameRoot.instance.inGameUI.topbar.SetMerHp();
			InGameRoot.instance.inGameUI.topbar.RefreshMerGunBullet();
		}
    }
}
