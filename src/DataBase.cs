/*
 * Loads a fixed set of CSV tables into lookup dictionaries when the component wakes. Awake first
 * gathers the inspector TextAssets into DateList under fixed string keys. For every language other
 * than CHINESE_TW, it swaps in any Resources asset found under the static Path with the same asset
 * name. Each table is then parsed by CsvImporter.Parser into its row class and copied into a
 * dictionary that keeps the first row per key. The exception is duplicate, which groups rows into
 * lists. The row classes below tie their public fields to CSV header names through ColumnMapping.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System;
using Kent.Boogaart.KBCsv;
using System.IO;

/// <summary>
/// Each table uses three members: a TextAsset set in the inspector, an underscore-prefixed array of
/// parsed rows, and a dictionary keyed by one row field. For most tables, Awake clears the asset
/// and the array once the dictionary is filled, leaving the dictionary as the lasting copy.
/// </summary>
public class DataBase : MonoBehaviour {
	public TextAsset roleInfoAsset;
	public RoleInfo[] _roleInfo;
	public Dictionary<int, RoleInfo> roleInfo = new Dictionary<int, RoleInfo> ();
	public TextAsset skillInfoAsset;
	public SkillInfo[] _skillInfo;
	public Dictionary<int, SkillInfo> skillInfo = new Dictionary<int, SkillInfo>();
	public TextAsset skillDesAsset;
	public SkillDes[] _skillDes;
	public Dictionary<string, SkillDes> skillDes = new Dictionary<string, SkillDes>();
	public TextAsset duplicateAsset;
	public DuplicateInfo[] _duplicate;
	/// <summary>
	/// Unlike the other dictionaries, duplicate maps a fbid value to every row carrying it, in file
	/// order.
	/// </summary>
	public Dictionary<int, List<DuplicateInfo>> duplicate = new Dictionary<int, List<DuplicateInfo>>();
	public TextAsset tools;
	public Tools[] _toolInfo;
	public Dictionary<string, Tools> toolinfo = new Dictionary<string, Tools>();
	public TextAsset monsterAsset;
	public MonsterInfo[] _monster;
	public Dictionary<int, MonsterInfo> monster = new Dictionary<int, MonsterInfo>();
	public TextAsset buffAsset;
	public buffInfo[] _buffinfo;
	public Dictionary<int, buffInfo> buffinfo = new Dictionary<int, buffInfo>();
	public TextAsset weaponAsset;
	public WeaponsInfo[] _weaponinfo;
	public Dictionary<string, WeaponsInfo> weaponinfo = new Dictionary<string, WeaponsInfo>();
    public TextAsset instruction;
    public instruction[] _instruction_info;
	public Dictionary<string, instruction> instruction_info = new Dictionary<string, instruction>();
	public TextAsset WorldbossInfoAsset;
	public BossInfo[] _WorldbossInfo;
	public Dictionary<int, BossInfo> WorldbossInfo = new Dictionary<int, BossInfo>();
	public TextAsset warmmingAsset;
	public WarmmingInfo[] _warmming;
	public Dictionary<int, WarmmingInfo> warmming = new Dictionary<int, WarmmingInfo>();
	public TextAsset externBuffAsset;
	public ExternalBuffInfo[] _externBuff;
	public Dictionary<int, ExternalBuffInfo> externBuff = new Dictionary<int, ExternalBuffInfo>();
	public TextAsset faceInfoAsset;
	public faceInfo[] _faceInfo;
	 public Dictionary<string, faceInfo> faceinfo = new Dictionary<string, faceInfo>();
	public TextAsset heroSkillAsset;
	public HeroSkillInfo[] _heroSkill;
	public Dictionary<int, HeroSkillInfo> heroSkill = new Dictionary<int, HeroSkillInfo> ();

	public TextAsset FarmTreeInfoAsset;
	public FarmTreeInfo[] _farmTreeInfo;
	public Dictionary<int, FarmTreeInfo> farmTreeInfo = new Dictionary<int, FarmTreeInfo>();

	/// <summary>
	/// Maps the fixed keys used in Awake to the TextAsset each table is parsed from; it is rebuilt
	/// on every Awake.
	/// </summary>
	private Dictionary<string,TextAsset> DateList = new Dictionary<string, TextAsset>();
    /// <summary>
    /// Shared by every DataBase instance; a change made by SetDatePath only affects Awake lookups
    /// that run after it.
    /// </summary>
    private static string Path = "Date/Date";
    /// <summary>
    /// Puts the suffix after the fixed prefix and appends a slash: SetDatePath("X") sets Path to
    /// "Date/DateX/", so a table asset named "role" is then looked up at "Date/DateX/role". Calling
    /// it again replaces the earlier suffix instead of adding to it.
    /// </summary>
    public static void SetDatePath( string path)
    {
        Path = "Date/Date" + path + "/";
    }
	void Awake()
	{
		// The string keys here must match the ones read below; a key missing from this initializer
		// makes the later DateList lookup throw KeyNotFoundException.
		DateList = new Dictionary<string, TextAsset> {
			{ "roleInfoAsset", roleInfoAsset },
			{"skillInfoAsset", skillInfoAsset},
			{"skillDesAsset", skillDesAsset},
			{"duplicateAsset", duplicateAsset},
			{"tools", tools},
			{"monsterAsset", monsterAsset},
			{"buffAsset", buffAsset},
			{"weaponAsset", weaponAsset},
			{"instruction", instruction},
			{"WorldbossInfoAsset", WorldbossInfoAsset},
			{"warmmingAsset", warmmingAsset},
			{"externBuffAsset",externBuffAsset},
			{"faceInfoAsset",faceInfoAsset},
			{"heroSkillAsset",heroSkillAsset},
			{"FarmTreeInfoAsset",FarmTreeInfoAsset},
			
		};
		// For CHINESE_TW the inspector assets are used as they are; for any other language each
		// table may be overridden from Resources.
		if (MutliLanguage.LANGUAGE_CODE != USER_LANGUAGE.CHINESE_TW)
		{
			// Replacements go into a new dictionary that is swapped in after the loop, so DateList
			// is not modified while its Keys are being enumerated.
			Dictionary<string,TextAsset> dic = new Dictionary<string, TextAsset>();
			foreach(string s in DateList.Keys)
			{
				Debug.Log(s);
				//如果找到了替換
				if(Resources.Load(Path + DateList[s].name) != null)
				{
					// The lookup name is read from the inspector asset, so every TextAsset field
					// must be assigned even when a replacement exists. With the default Path
					// "Date/Date" and an asset named "role", the lookup is "Date/Daterole".
					TextAsset a = Resources.Load(Path + DateList[s].name ) as TextAsset;
					dic.Add(s,a);
				}
				//如果未找到，使用默認
				else
				{
					dic.Add(s,DateList[s]);
				}
			}
			DateList = dic;
		}

		// The first row per key wins: if two rows both have ID 7, only the earlier one enters
		// roleInfo, though both stay in _roleInfo. This table keeps its asset and array after
		// loading, unlike most tables below.
		_roleInfo = CsvImporter.Parser<RoleInfo>(DateList["roleInfoAsset"].bytes);
		foreach(RoleInfo iter in _roleInfo) {
			if(roleInfo.ContainsKey(iter.id)) {
				continue;
			}
			roleInfo.Add(iter.id, iter);
		}

		// Keyed by skillID rather than roleID, so several rows for one role can coexist as long as
		// their skill IDs differ.
		_skillInfo = CsvImporter.Parser<SkillInfo>(DateList["skillInfoAsset"].bytes);
		foreach(SkillInfo iter in _skillInfo) {
			if(skillInfo.ContainsKey(iter.skillID)) {
				continue;
			}
			skillInfo.Add(iter.skillID, iter);
		}
		skillInfoAsset = null;
		_skillInfo = null;

		// Keyed by the text of the skill column, compared with the default ordinal string
		// comparer.
		_skillDes = CsvImporter.Parser<SkillDes>(DateList["skillDesAsset"].bytes);
		foreach(SkillDes iter in _skillDes) {
			if(skillDes.ContainsKey(iter.skill)) {
				continue;
			}
			skillDes.Add(iter.skill, iter);
		}
		skillDesAsset = null;
		_skillDes = null;

		// Rows are grouped, not deduplicated: for fbid values 1, 1, 2 in that order, duplicate[1]
		// holds the first two rows and duplicate[2] the third, each list in file order.
		_duplicate = CsvImporter.Parser<DuplicateInfo>(DateList["duplicateAsset"].bytes);
		foreach(DuplicateInfo iter in _duplicate) {
			List<DuplicateInfo> one;
			if(!duplicate.TryGetValue(iter.id, out one)) {
				one = new List<DuplicateInfo>();
				duplicate.Add(iter.id, one);
			}
			one.Add(iter);
		}
		duplicateAsset = null;
		_duplicate = null;


		// The tools asset and _toolInfo stay in place after toolinfo is filled.
		_toolInfo = CsvImporter.Parser<Tools>(DateList["tools"].bytes);
		foreach(Tools iter in _toolInfo) {
			if(toolinfo.ContainsKey(iter.suoyin)) {
				continue;
			}
			toolinfo.Add(iter.suoyin, iter);
		}
		// Monster rows are keyed by the monsterid column; later rows with a repeated id are
		// dropped.
		_monster = CsvImporter.Parser<MonsterInfo>(DateList["monsterAsset"].bytes);
		foreach(MonsterInfo iter in _monster) {
			if(monster.ContainsKey(iter.id)) {
				continue;
			}
			monster.Add(iter.id, iter);
		}
		monsterAsset = null;
		_monster = null;

		_buffinfo = CsvImporter.Parser<buffInfo>(DateList["buffAsset"].bytes);
		foreach(buffInfo iter in _buffinfo) {
			if(buffinfo.ContainsKey(iter.ID)) {
				continue;
			}
			buffinfo.Add(iter.ID, iter);
		}
		buffAsset = null;
		_buffinfo = null;

		_weaponinfo = CsvImporter.Parser<WeaponsInfo>(DateList["weaponAsset"].bytes);
		foreach(WeaponsInfo iter in _weaponinfo) {
			if(weaponinfo.ContainsKey(iter.weaponInfo)) {
				continue;
			}
			weaponinfo.Add(iter.weaponInfo, iter);
		}
		weaponAsset = null;
		_weaponinfo = null;

		#region 新手/提示
        // Keyed by the scence_id string; both the instruction asset field and the array are
        // cleared afterwards.
        _instruction_info = CsvImporter.Parser<instruction>(DateList["instruction"].bytes);
		foreach(instruction iter in _instruction_info) {
			if(instruction_info.ContainsKey(iter.scence_id)) {
				continue;
			}
			instruction_info.Add(iter.scence_id, iter);
		}
		instruction = null;
		_instruction_info = null;

		#endregion
		#region 世界boss
		// The world boss table keeps its asset and array after loading.
		_WorldbossInfo = CsvImporter.Parser<BossInfo>(DateList["WorldbossInfoAsset"].bytes);
		foreach(BossInfo iter in _WorldbossInfo) {
			if(WorldbossInfo.ContainsKey(iter.ID)) {
				continue;
			}
			WorldbossInfo.Add(iter.ID, iter);
		}
		#endregion
		#region warmming
		// Only the asset is cleared here; _warmming stays populated.
		_warmming = CsvImporter.Parser<WarmmingInfo>(DateList["warmmingAsset"].bytes);
		foreach(WarmmingInfo iter in _warmming) {
			if(warmming.ContainsKey(iter.id)) {
				continue;
			}
			warmming.Add(iter.id, iter);
		}
		warmmingAsset = null;

		// Keyed by buffid; the asset and array are cleared after filling.
		_externBuff = CsvImporter.Parser<ExternalBuffInfo>(DateList["externBuffAsset"].bytes);
		foreach(ExternalBuffInfo iter in _externBuff) {
			if(externBuff.ContainsKey(iter.id)) {
				continue;
			}
			externBuff.Add(iter.id, iter);
		}
		externBuffAsset = null;
		_externBuff = null;

		_faceInfo = CsvImporter.Parser<faceInfo>(DateList["faceInfoAsset"].bytes);
		foreach(faceInfo iter in _faceInfo) {
			if(faceinfo.ContainsKey(iter.id)) {
				continue;
			}
			faceinfo.Add(iter.id, iter);
		}
		faceInfoAsset = null;
		_faceInfo = null;

		_heroSkill = CsvImporter.Parser<HeroSkillInfo>(DateList["heroSkillAsset"].bytes);
		foreach(HeroSkillInfo iter in _heroSkill) {
			if(heroSkill.ContainsKey(iter.id)) {
				continue;
			}
			 // Because existing keys are skipped just above, this indexer assignment acts like Add
			 // and also keeps the first row per id; the asset and array are kept.
			 heroSkill[iter.id] = iter;
		}
		


		// The last table loaded; its asset and array are cleared once farmTreeInfo is filled.
		_farmTreeInfo = CsvImporter.Parser<FarmTreeInfo>(DateList["FarmTreeInfoAsset"].bytes);
		foreach(FarmTreeInfo iter in _farmTreeInfo) {
			if(farmTreeInfo.ContainsKey(iter.id)) {
				continue;
			}
			farmTreeInfo.Add(iter.id, iter);
		}
		FarmTreeInfoAsset = null;
		_farmTreeInfo = null;

		#endregion
	}
}

/// <summary>
/// id, from the fbid column, is the grouping key for DataBase.duplicate, so one fbid may appear on
/// many rows.
/// </summary>
[Serializable]
public class DuplicateInfo {
	[ColumnMapping("fbid")]
	public int id;
	[ColumnMapping("level")]
	public int level;
	[ColumnMapping("fbname")]
	public string dupName;
	[ColumnMapping("pointid")]
	public int pointId;
	[ColumnMapping("pointhead")]
	public string pointHead;
	[ColumnMapping("pointname")]
	public string pointName;
	[ColumnMapping("pointdec")]
	public string pointDes;
	[ColumnMapping("Combat background")]
	public string background;
	[ColumnMapping("levelname")]
	public string levelname;
}


/// <summary>
/// suoyin is the string key of DataBase.toolinfo.
/// </summary>
[Serializable]
public class Tools
{
	[ColumnMapping("圖示編號")]
	public string tu_name;
	[ColumnMapping("道具索引")]
	public string suoyin;
	[ColumnMapping("道具名稱")]
	public string name;
	[ColumnMapping("道具全稱")]
	public string fullName;
	[ColumnMapping("道具子類型")]
	public int subType;
	[ColumnMapping("道具類型")]
	public int type;
	[ColumnMapping("道具品質")]
	public int quality;
	[ColumnMapping("道具描述")]
	public string desc;
	[ColumnMapping("售賣價格")]
	public int price;
}
/// <summary>
/// id is the key of DataBase.externBuff.
/// </summary>
[Serializable]
public class ExternalBuffInfo {
	[ColumnMapping("buffid")]
	public int id;

	[ColumnMapping("name")]
	public string name;

	[ColumnMapping("title")]
	public string title;

	[ColumnMapping("icon")]
	public string icon;
}

[Serializable]
public class FarmTreeInfo {

	[ColumnMapping("id")]
	public int id;

	[ColumnMapping("treename")]
	public string treename;

	[ColumnMapping("seedname")]
	public string seedname;

	[ColumnMapping("seedicon")]
	public string seedicon;
	[ColumnMapping("treeicon")]
	public string treeicon;

	[ColumnMapping("fruiticon")]
	public string fruiticon;

	[ColumnMapping("quality")]
	public int quality;

	[ColumnMapping("type")]
	public int type;
}

/// <summary>
/// id is the key of DataBase.heroSkill.
/// </summary>
[Serializable]
public class HeroSkillInfo { 
	[ColumnMapping("id")]
	public int id;

	[ColumnMapping("name")]
	public string name;

	[ColumnMapping("magic")]
	public string magic;

	[ColumnMapping("type")]
	public int type;

	[ColumnMapping("time")]
	public int time;

	[ColumnMapping("reverse")]
	public int reverse;

	[ColumnMapping("scaleFactor")]
	public float scaleFactor;

	[ColumnMapping("x")]
	public float x;

	[ColumnMapping("y")]
	public float y;

	[ColumnMapping("picture")]
	public string picture;

	[ColumnMapping("buffId")]
	public int buffId;

	[ColumnMapping("icon")]
	public string icon;

	[ColumnMapping("heroname")]
	public string heroname;
}
	
/// <summary>
/// id, from the ID column, is the key of DataBase.roleInfo.
/// </summary>
[Serializable]
public class RoleInfo {
	[ColumnMapping("ID")]
	public int id;
	[ColumnMapping("名字")]
	public string name;
	[ColumnMapping("頭像")]
	public string headName;
	[ColumnMapping("技能ID")]
	public int skillId;
	[ColumnMapping("模型名字")]
    public string MoName;
	[ColumnMapping("國家")]
	public int city;
	[ColumnMapping("描述")]
	public string des;
	[ColumnMapping("Atk_Type")]
	public int Atk_Type;
	[ColumnMapping("品質")]
	public int quality;
	[ColumnMapping("tuijian")]
	public int tuijian;
}

/// <summary>
/// id, from the monsterid column, is the key of DataBase.monster.
/// </summary>
[Serializable]
public class MonsterInfo
{
	[ColumnMapping ("monsterid")]
	public int id;
	[ColumnMapping ("mode")]
	public string mod;
	[ColumnMapping ("skillid")]
	public int skillID;
	[ColumnMapping ("monstername")]
	public string monsterName;
	[ColumnMapping ("level")]
	public int level;
	[ColumnMapping ("skillshow")]
	public string skillshow;
	[ColumnMapping ("wingtype")]
	public string wingtype;
	[ColumnMapping ("Atk_Type")]
	public int Atk_Type;
	[ColumnMapping ("quality")]
	public int quality;
	[ColumnMapping ("head")]
	public string head;
	[ColumnMapping ("size")]
	public float size;
	[ColumnMapping ("halo")]
	public int halo;
	[ColumnMapping ("AwakeWeapon")]
	public string AwakeWeapon;
}


[Serializable]
public class ScreenSizeInfo
{
	[ColumnMapping ("x")]
	public int x;
	[ColumnMapping ("y")]
	public int y;
	[ColumnMapping ("size")]
	public float size;
}
/// <summary>
/// skillID is the key of DataBase.skillInfo; roleID is not used as a key.
/// </summary>
[Serializable]
public class SkillInfo
{
	[ColumnMapping ("roleID")]
	public int roleID;
	[ColumnMapping ("rolename")]
	public string name;
	[ColumnMapping ("skillID")]
	public int skillID;
	[ColumnMapping ("skillicon")]
	public string texture;
	[ColumnMapping ("skillname")]
	public string skillName;
	[ColumnMapping ("explain")]
	public string des;
	[ColumnMapping ("magic1")]
	public string modName1;
	[ColumnMapping ("target1")]
	public int Obj1;
	[ColumnMapping ("change1")]
	public int chang1;
	[ColumnMapping ("time")]
	public int time;
	[ColumnMapping ("magic2")]
	public string modName2;
	[ColumnMapping ("target2")]
	public int Obj2;
	[ColumnMapping ("change2")]
	public int chang2;
	[ColumnMapping ("BUFFID")]
	public int buffID;
	[ColumnMapping ("speed2")]
	public int speed2;
	[ColumnMapping ("picture")]
	public string pic;
}

/// <summary>
/// skill is the string key of DataBase.skillDes.
/// </summary>
[Serializable]
public class SkillDes
{
	[ColumnMapping ("skill")]
	public string skill;
	[ColumnMapping ("skillname")]
	public string skillname;
	[ColumnMapping ("explain")]
	public string des;
}



[Serializable]
public class UIinformation
{
	[ColumnMapping ("ID")]
	public int Id;
	[ColumnMapping ("Atals")]
	public string atals;
	[ColumnMapping ("Sprite")]
	public string spritName;

}



/// <summary>
/// id is the key of DataBase.warmming.
/// </summary>
[Serializable]
public class WarmmingInfo {
	[ColumnMapping ("ID")]
	public int id;
	[ColumnMapping ("內容")]
	public string tex;
}

/// <summary>
/// weaponInfo, from the weaponindex column, is the string key of DataBase.weaponinfo.
/// </summary>
[Serializable]
public class WeaponsInfo
{
	[ColumnMapping ("weaponindex")]
	public string weaponInfo;
	[ColumnMapping ("weapontype")]
	public int type;
	[ColumnMapping ("weaponmodnameA")]
	public string ModA;
	[ColumnMapping ("quality")]
	public int quality;
	[ColumnMapping ("rare")]
	public int rare;

	/// <summary>
	/// Maps a weapon type number to an icon string. 9, and any value outside 1 to 11, falls through
	/// the switch to the "icon_jian" default, so an input of 3 returns "icon_dadao" and 9 returns
	/// "icon_jian".
	/// </summary>
	public static string  Change_WeaponTypeToIcon(int weaponType) {
		string icon="icon_jian";
		switch(weaponType) {
		case 1:icon="icon_jian";
			break;
		case 2:icon="icon_dao";
			break;
		case 3:icon="icon_dadao";
			break;
		case 4:icon="icon_mao";
			break;
		case 5:icon="icon_shan";
			break;
		case 6:icon="icon_zhua";
			break;
		case 7:icon="icon_gong";
			break;
		case 8:icon="icon_jia";
			break;
		case 10:icon="icon_lian";
			break;
		case 11:icon="icon_jie";
			break;
		}
		return icon;
	}
}

/// <summary>
/// ID is the key of DataBase.buffinfo.
/// </summary>
[Serializable]
public class buffInfo
{
	[ColumnMapping ("ID")]
	public int ID;
	[ColumnMapping ("BUFFicon")]
	public string buffName;
	[ColumnMapping ("BUFF")]
	public int isBuff;
}


/// <summary>
/// scence_id is the string key of DataBase.instruction_info.
/// </summary>
[Serializable]
public class instruction
{
	[ColumnMapping ("界面編號")]
	public string scence_id;
	[ColumnMapping ("說明內容")]
	public string des;
}

/// <summary>
/// id is the string key of DataBase.faceinfo.
/// </summary>
[Serializable]
public class faceInfo {
	[ColumnMapping ("FaceId")]
	public string id;
	[ColumnMapping ("IconName")]
	public string icon_name;
}
public class SuperManInfo : MonoBehaviour
{
	[ColumnMapping ("id")]
	public int id;
	[ColumnMapping ("world")]
	public string world;
	[ColumnMapping ("des")]
	public string des;
}
