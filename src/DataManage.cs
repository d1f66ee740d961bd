/*
 * Holds the game's JSON-backed data as a lazily created singleton. Init loads hints, goods and
 * levels, while barrier data is loaded on the first GetBarrierData call and then cached. Level and
 * barrier data are kept in files under UtilPath, seeded from the bundled "Level" and "Barrier"
 * JSON the first time. Hints and goods are read from bundled JSON on every Init and are never
 * written here. SetLevelData saves the level list and then tells onUpdataLevel listeners which
 * entry changed. The plain data classes at the end are the shapes LitJson fills by field name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using LitJson;

public class DataManage
{
    private static DataManage ins;
    private BarrierData barrier;//关卡解锁数据
    public List<LevelData> levelList = new List<LevelData>();
    public List<HintData> hintList = new List<HintData>();
    public List<GoodsData> goodsList = new List<GoodsData>();

    /// <summary>
    /// Listeners receive the LevelData passed to SetLevelData, after the level file has been
    /// written.
    /// </summary>
    public Util.Param1Actions<LevelData> onUpdataLevel = new Util.Param1Actions<LevelData>();

    public static DataManage Instance
    {
        get
        {
            if (ins == null)
            {
                ins = new DataManage();
            }
            return ins;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        GetHintData();
        GetGoodsData();
        GetLevelData();
    }

    /// <summary>
    /// 重新序列化barrier
    /// </summary>
    public void SetBarrierData(BarrierData barrierData)
    {
        MiscUtils.CreateTextFile(UtilPath.setConfigPath, JsonMapper.ToJson(barrierData));
    }

    /// <summary>
    /// 获取保存的数据
    /// </summary>
    public BarrierData GetBarrierData()
    {
        if (this.barrier == null)
        {
            if (File.Exists(UtilPath.setConfigPath))
            {
                this.barrier = JsonMapper.ToObject<BarrierData>(File.ReadAllText(UtilPath.setConfigPath));
            }
            else//创建文件
            {
                string str = ResourcesManager.Instance.GetJson("Barrier");
                MiscUtils.CreateTextFile(UtilPath.setConfigPath, str);
                this.barrier = JsonMapper.ToObject<BarrierData>(str);
            }
        }
        return this.barrier;
    }

    public void SetLevelData(LevelData select)
    {
        // Serializes the entire levelList, so select serves only as the event argument; a change
        // is saved only if it is already in the list's entries.
        MiscUtils.CreateTextFile(UtilPath.levelConfigPath, JsonMapper.ToJson(this.levelList));
        onUpdataLevel.Fire(select);
    }

    /// <summary>
    /// 获取关卡数据
    /// </summary>
    void GetLevelData()
    {
        // The bundled default is read even when a save exists; it is used only to seed the save
        // file on first run.
        string str = ResourcesManager.Instance.GetJson("Level");
        if (!File.Exists(UtilPath.levelConfigPath))
        {
            MiscUtils.CreateTextFile(UtilPath.levelConfigPath, str);
            this.levelList = JsonMapper.ToObject<List<LevelData>>(str);
        }
        else
        {
            var s = File.ReadAllText(UtilPath.levelConfigPath);
            this.levelList = JsonMapper.ToObject<List<LevelData>>(s);
        }
    }

    /// <summary>
    /// 获取提示数据
    /// </summary>
    void GetHintData()
    {
        string allText = ResourcesManager.Instance.GetJson("Tip");
        // An empty resource leaves the list as the empty one created with the instance.
        if (allText != string.Empty)
        {
            this.hintList = JsonMapper.ToObject<List<HintData>>(allText);
        }
        else
        {
            Debug.Log("not have tip");
        }
    }

    /// <summary>
    /// 获取物品数据
    /// </summary>
    void GetGoodsData()
    {
        string allText = ResourcesManager.Instance.GetJson("Goods");
        if (allText != string.Empty)
        {
            this.goodsList = JsonMapper.ToObject<List<GoodsData>>(allText);
        }
        else
        {
            Debug.Log("not have Goods");
        }
    }
}
#region 数据类
public class BarrierData
{
    public int maxLevel;//最高级别数
    public int unlockLevel;//解锁数
    public bool unlock1;
    public bool unlock2;

    /// <summary>
    /// LitJson creates instances through this parameterless constructor before filling fields.
    /// </summary>
    public BarrierData()
    {

    }
    /// <summary>
    /// 解锁数
    /// </summary>        
    /// <param name="number"></param>
    public void UpUnlockLevel(int number)
    {
        // Adds number as given; there is no bound against maxLevel, and a negative number lowers
        // the count.
        this.unlockLevel += number;
    }
}

public class HintData
{
    public int Id;
    public int Level;
    public string TipImg;
    public bool UnLock;

    public HintData()
    {

    }
}

public class LevelData
{
    public int id;
    public bool hint;
    public bool answer;
    public bool isPass;

    public LevelData()
    {

    }
}

public class GoodsData
{
    public int Num;   //物品数量
    public string IconID;   //物品ID
    public string[] UseTarget;
    public bool IsUse;   //物品是否已经使用过
    public bool IsShow;  // 调查之后是否显示

    public string ShowUrl;//物品调查后的显示id	

    public bool IsCanCombine;  // 物品是否可以合成其它物品
    public string ComposeID;   //合成的物品ID
    public string CombineItemID;  //合成该物品需要的物品ID，多个使用hash符号“#”连接

    public string Sound;
    public GoodsData()
    {

    }
}
#endregion
