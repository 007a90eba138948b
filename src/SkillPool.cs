/*
 * Spawns skill saucers from per-prefab component pools, keeps spawned ones in createSkillList for
 * later restoring, and toggles the skill sound object. Create picks the pool by prefab name,
 * starts the sound and places the saucer beside its target; DesObjAll and Restore return saucers
 * to the pool.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using System.Collections.Generic;
using UnityEngine;

public class SkillPool : BaseBehavior
{
    /// <summary>
    /// 单例
    /// </summary>
    public static SkillPool _instance;
    [Header("预制")]
    public List<GameObject> skillList;
    [Tooltip("组件对象池")]
    private Pool_Comp skillPool = null;
    [Header("生产的列表")]
    public List<GameObject> createSkillList;
    [Header("大招音效")]
    public GameObject skillAudio;
    private void OnEnable()
    {
    }
    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()
    {
    }
    protected override void OnUpdate()
    {
    }

    public void DesObjAll()
    {
        for (int i = 0; i < createSkillList.Count; i++)
        {
            if (createSkillList[i].GetComponent<SkillItem>() != null)
            {
                createSkillList[i].GetComponent<SkillItem>().restore();
            }
        }
        createSkillList.Clear();
        createSkillList = new List<GameObject>();
    }

    public void Create(int index, Vector3 target)
    {
        PlaySkillAudio(true);
        // Pools are looked up by Pool_ plus the prefab's name, and the template and parent are set
        // again on every call.
        skillPool = Singletons.Get<Pool_Comp>("Pool_" + skillList[index].name);
        skillPool.getList<SkillItem>().setTemplate(skillList[index]);
        skillPool.transform.parent = transform;
        skillPool.transform.localPosition = new Vector3(0, 0, 0);
        skillPool.transform.localScale = new Vector3(1, 1, 1);
        SkillItem item = skillPool.takeUnit<SkillItem>();
        // Info sets up its 0.2 second move tween first; the item is then placed 7 units outward on
        // the target's side, so it flies in from there.
        item.GetComponent<SkillItem>().Info(target);
        item.gameObject.SetActive(true);
        if (target.x > 0)
            item.transform.position = new Vector3(target.x + 7f, target.y, target.z);
        else
            item.transform.position = new Vector3(target.x - 7f, target.y, target.z);

        item.transform.localScale = new Vector3(1, 1, 1);
        createSkillList.Add(item.gameObject);
    }

    /// <summary>
    /// 重置效果
    /// </summary>
    public void Restore()
    {
        // Restores only the first two saucers, and only when at least two exist; the list itself
        // is kept.
        if (createSkillList.Count >= 2)
        {
            createSkillList[0].GetComponent<SkillItem>().restore();
            createSkillList[1].GetComponent<SkillItem>().restore();
        }
    }

    /// <summary>
    /// 大招音效
    /// </summary>
    /// <param name="_show"></param>
    public void PlaySkillAudio(bool _show)
    {
        // Turning the sound on needs the object inactive and effects enabled; turning it off
        // always applies.
        if (!skillAudio.activeInHierarchy)
        {
            if (AppData.Instance.isEffectOn)
            {
                skillAudio.SetActive(_show);
            }
        }
        if (!_show)
        {
            skillAudio.SetActive(_show);
        }
    }
}
