/*
 * Holds the fixed table of achievements. Each entry pairs an AwardTypes value with a display name,
 * a description and three ascending tiers, and each tier is a progress threshold with a reward.
 * The static property never rebuilds the table, so its Awards objects are shared and carry the
 * live Level and Progress, which they read from and save to PlayerPrefs under keys built from
 * Name. The award's Level is the index of its current tier, and once Level passes the last index
 * the award counts as fully complete. Flags on an entry decide whether AwardManager clears its
 * progress between runs.
 */
using UnityEngine;

public class AwardDefinitions : MonoBehaviour 
{
	/// <summary>
	/// Returns the same array object on every call, not a copy, so changing an element's Level or
	/// Progress through it changes it for every caller and writes to PlayerPrefs.
	/// </summary>
	public static Awards[] Awards{get{return awards;}}

	/// <summary>
	/// Entries are matched by Type, so each Type appears once here: AddProgressToAwards would feed
	/// every duplicate, and GetRewardLevel would read only the first. Name must also stay unique
	/// and unchanged, because it prefixes the saved keys, and renaming an entry loses its stored
	/// level, progress and alert flags.
	/// </summary>
	static Awards[] awards = new Awards[]
	{
		new Awards
		{
			// Progress here is cumulative, because this entry sets neither OneRun nor HasToBeExact
			// and the reset methods leave it alone between runs.
			Type = AwardTypes.RunNumberOfTimes,
			Name = "常规的跑步者",
			Description =  "跑几次",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					// Tier 0 of 3. With Progress 10 the panel shows (int)(100 × 10 / 25) = 40%. At
					// 25 or more the collect button appears, and pressing it raises Level to 1
					// without clearing Progress, so the 500 threshold counts from the same total.
					condition= 25,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition= 500,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition= 5000,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.CollectCoins,
			Name = "金币收藏家",
			Description = "收集金币",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					// Progress comes in through AddProgressToAwards as a float cast to int, so a
					// fractional amount such as 2.7 coins adds only 2.
					condition=3000 ,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=100000,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=500000,
					reward = 6
				}
			}
		},
		
		
		new Awards
		{
			Type = AwardTypes.RunInOneRun,
			Name = "恶魔的距离",
			Description = "在一次骑行中跑出距离",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					// OneRun below makes ResetOneRuns clear Progress whenever it is still under
					// the current threshold, so 5000 must be reached within a single run. A run
					// ending at 4999 starts the next from 0, while one ending at 6000 keeps its
					// 6000.
					condition=5000 ,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=10000,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=35000,
					reward = 6
				}
			},
			OneRun = true
		},
		
		
		new Awards
		{
			Type = AwardTypes.OpenMysteryCard,
			Name = "晃动卡",
			Description = "打开神秘卡片",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					// Every entry uses rewards 2, 4 and 6 for its three tiers, and only the
					// thresholds differ.
					condition=25 ,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=200,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=750,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.UseSuperBoost,
			Name = "你鼓舞了我",
			Description = "使用超级冲刺",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					condition=10,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=50,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=300,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.UseBonusBlast,
			Name = "最后的热潮",
			Description = "使用奖励爆炸",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					condition=10,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=50,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=300,
					reward = 6
				}
			}
		},
		
		
		new Awards
		{
			Type = AwardTypes.RunWithoutJumping,
			Name = "无法跳跃",
			Description = "不跳越奔跑几次",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					condition=45,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=150,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=300,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.RunWithoutDucking,
			Name = "不要闪避",
			Description = "不躲闪 跑几次",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					condition=45,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=150,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=300,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.CompleteMissions,
			Name = "任务大师",
			Description = "完成任务",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					condition=12,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=100,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=300,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.UseHelmets,
			Name = "安全第一",
			Description = "使用安全帽",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					condition=10,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=100,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=1000,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.CollectExactCoins,
			Name = "精确",
			Description = "使用滑翔机在一次运行中准确地收集金币",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					// OneRun together with HasToBeExact means ResetExact keeps Progress only when
					// it equals the current threshold. At tier 0 a total of 160 survives, while
					// 159 or 161 both return to 0. The alert in the Progress setter fires on
					// reaching 160, before ResetExact judges the final total.
					condition=160,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=600,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=2111,
					reward = 6
				}
			},
			OneRun = true,
			HasToBeExact = true
		},
		
		new Awards
		{
			Type = AwardTypes.Resurrect,
			Name = "不放弃",
			Description = "复活次数",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					condition=5,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=40,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=500,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.UpgradePowerups,
			Name = "终极升级程序",
			Description = "拥有且升级能力",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					condition=9,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=20,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=28,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.CollectExactCoinsWithGlider,
			Name = "滑翔的荣耀",
			Description = "使用滑翔机在一次运行中准确地收集硬币",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					// Follows the same exact-total rules as the coin entry above, with thresholds
					// of 77, 105 and 168 to hit exactly.
					condition=77,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=105,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=168,
					reward = 6
				}
			},
			OneRun = true,
			HasToBeExact = true
		},
		
		new Awards
		{
			Type = AwardTypes.OwnCharacters,
			DefaultProgress = 1,
			Name = "疯狂角色",
			Description = "自己和角色",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					// DefaultProgress 1 is what Progress returns when nothing is saved yet, so a
					// new player starts at 1 of 3 and the panel reads (int)(100 × 1 / 3) = 33%.
					condition=3,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=6,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=15,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.OwnBikes,
			DefaultProgress = 1,
			Name = "疯狂自行车",
			Description = "自己和自行车",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					condition=3,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=6,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=15,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.CompleteDailyWords,
			Name = "美妙的词语",
			Description = "完成日常单词",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					condition=4,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=20,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=60,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.CollectMagnet,
			Name = "磁铁疯了",
			Description = "用磁铁收集",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					condition=100,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=1000,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=4000,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.CollectScoreDoubler,
			Name = "分数翻倍",
			Description = "在一次运行中收集并得分加倍",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					// Marked OneRun, so a count still below the current threshold when a run ends
					// is cleared by ResetOneRuns.
					condition=4,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=10,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=30,
					reward = 6
				}
			},
			OneRun= true
		},
		
		new Awards
		{
			Type = AwardTypes.ReachRankInWeekly,
			Name = "排名上升",
			Description = "在每周排行榜中达到排名和次数",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					// For this Type, SetPanelData and the Progress setter put Rookie, Pro or
					// Legend before the threshold when substituting into Description, for Level 0,
					// Level 1 and anything higher.
					condition=3,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=5,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=10,
					reward = 6
				}
			}
		},
		
		new Awards
		{
			Type = AwardTypes.BeHitByMovingBuses,
			Name = "小心车",
			Description = "被移动的公共汽车撞倒",
			conditionsAndRewards =  new Awards.ConditonAndReward[]
			{
				new Awards.ConditonAndReward
				{
					condition=50,
					reward = 2
				},
				new Awards.ConditonAndReward
				{
					condition=500,
					reward = 4
				},
				new Awards.ConditonAndReward
				{
					condition=2500,
					reward = 6
				}
			}
		},
		
			
	};


}
