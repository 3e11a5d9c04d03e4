/*
 * Drives the status visuals attached to one battle unit: a morale ring tinted by the unit's hero
 * quality, a vertical stack of buff icons, a timed effect aimed at this unit, and a held effect on
 * the unit itself. Icons are cloned from the Child_Buff template and named by buff id. HaveBuff
 * and buffPosCount track which ids are shown and where the next clone goes. Effect clips are
 * loaded through UpdateSystem from "Buff/" plus the skill name before they are attached and
 * played. DeleteBuff reads the buff table to decide whether to close the self effect or remove an
 * icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;
public class Buff : MonoBehaviour {
    private Transform childMorale;
    public SpriteAnimation Child_ArticleMorale;
    public SpriteAnimation Child_Buff;
    public SpriteAnimation Child_otherBattleEffect;
    public SpriteAnimation Child_itselfBatttleEffect;
    private int buffPosCount = 0;
    /// <summary>
    /// Tints for the morale ring, picked in OpenArticleMorale for hero quality 2 to 5; each uses
    /// alpha 210/255, so the ring stays partly see-through.
    /// </summary>
    UnityEngine.Color level1 = new UnityEngine.Color(120.0f / 255.0f, 243.0f / 255.0f, 67.0f / 255.0f, 210.0f / 255.0f);
    UnityEngine.Color level2 = new UnityEngine.Color(28.0f / 255.0f, 174.0f / 255.0f, 247.0f / 255.0f, 210.0f / 255.0f);
    UnityEngine.Color level3 = new UnityEngine.Color(246.0f / 255.0f, 73.0f / 255.0f, 251.0f / 255.0f, 210.0f / 255.0f);
    UnityEngine.Color level4 = new UnityEngine.Color(255.0f / 255.0f, 166.0f / 255.0f, 0.0f / 255.0f, 210.0f / 255.0f);
    /// <summary>
    /// Five slots of shown buff ids, where 0 marks a free slot; an id added while all five slots
    /// are taken is still shown but not recorded here, so SetBuffPos never moves it.
    /// </summary>
    int[] HaveBuff = new int[5];
    void Start() {
        // Places the morale ring one depth step below the sibling Role sprite so it draws behind
        // the unit; the parent must have a Role child with a SpriteRenderer.
        int depth = transform.parent.FindChild("Role").GetComponent<SpriteRenderer>().depth - 1;
        Child_ArticleMorale.GetComponent<SpriteRenderer>().depth = depth;
    }
    public void CloseArticleMorale() {
        if (Child_ArticleMorale == null) {
            Debug.LogError("Child_ArticleMorale is null");
            return;
        }
        // Returns early when the ring is already closed, so Stop is not called on an idle
        // animation.
        if (!Child_ArticleMorale.enabled) return;
        Child_ArticleMorale.Stop("Morale");
        Child_ArticleMorale.enabled = false;
        Child_ArticleMorale.GetComponent<SpriteRenderer>().enabled = false;
    }
    public void OpenArticleMorale() {
        if (Child_ArticleMorale == null) {
            Debug.LogError("Child_ArticleMorale is null");
            return;
        }
        MyBattlerCharantBeHaviour showRoleCharactBeHaviour = transform.parent.FindChild("Role").GetComponent<MyBattlerCharantBeHaviour>();
        int level = showRoleCharactBeHaviour.hero.quality;
        // Quality values outside 2 to 5 leave whatever tint the renderer already had.
        switch (level) {
            case 2:
                Child_ArticleMorale.GetComponent<SpriteRenderer>().color = level1;
                break;
            case 3:
                Child_ArticleMorale.GetComponent<SpriteRenderer>().color = level2;
                break;
            case 4:
                Child_ArticleMorale.GetComponent<SpriteRenderer>().color = level3;
                break;
            case 5:
                Child_ArticleMorale.GetComponent<SpriteRenderer>().color = level4;
                break;
        }
        Child_ArticleMorale.enabled = true;
        Child_ArticleMorale.GetComponent<SpriteRenderer>().enabled = true;
        Child_ArticleMorale.Play("Morale");
        // ClampForever keeps the last morale frame on screen until CloseArticleMorale stops it.
        Child_ArticleMorale.clip.wrapMode = WrapMode.ClampForever;
    }
    /// <summary>
    /// Finishes in the calling frame because it never yields a wait; an id already shown as a
    /// child, or missing from the battle buff clip list, adds nothing.
    /// </summary>
    public IEnumerator AddBuffType(int id) {
        if (Child_Buff == null) {
            Debug.LogError("Child_Buff is null");
            yield break;
        }
        if (transform.FindChild(id.ToString()) != null) yield break;
        Dictionary<int, SpriteAnimationClip> buffList = _System.battle.actionInfo.GetSingleBattleBuffList();
        if (buffList.ContainsKey(id)) {
            CreateBuffType(id, buffList[id]);
            for (int i = 0; i < HaveBuff.Length; i++) {
                if (HaveBuff[i] == 0) {
                    HaveBuff[i] = id;
                    break;
                }
            }
            // Counts every created icon, including one that found no free HaveBuff slot, because
            // CreateBuffType uses this count as the stack index.
            buffPosCount++;
        }
    }
    void CreateBuffType(int id, SpriteAnimationClip clip) {
        GameObject childObj = Instantiate(Child_Buff.transform.gameObject) as GameObject;
        childObj.transform.parent = Child_Buff.transform.parent;
        childObj.name = id.ToString();
        childObj.transform.localScale = Vector3.one;
        Vector3 pos = Child_Buff.transform.localPosition;
        // Each icon sits 40 units below the previous one: with two icons already shown
        // (buffPosCount 2), the new one goes 80 below the template.
        pos.y -= (buffPosCount * 40);
        childObj.transform.localPosition = pos;
        SpriteAnimation childAnimation = childObj.GetComponent<SpriteAnimation>();
        childAnimation.enabled = true;
        childAnimation.GetComponent<SpriteRenderer>().enabled = true;
        childAnimation.AddClip(clip);
        childAnimation.Play(clip.name);
        SpriteAnimationState state = childAnimation[clip.name];
        state.wrapMode = WrapMode.ClampForever;
    }
    public void DeleteBuffType(int id) {
        Transform childTran = transform.FindChild(id.ToString());
        if (childTran == null) {
            Debug.Log("buff id is " + id + " the null");
            return;
        }
        // Lowered so the next AddBuffType stacks right after the remaining icons.
        buffPosCount--;
        // Destroy takes effect at the end of the frame, so the child can still be found by name
        // during SetBuffPos; clearing its id from HaveBuff first is what keeps it out of the
        // repack.
        Destroy(childTran.gameObject);
        SetBuffPos(id);
    }
    void SetBuffPos(int id) {
        // Counts the icons placed so far, so the remaining icons are packed with no gaps whatever
        // slot they occupy.
        int pos = 0;
        for (int i = 0; i < HaveBuff.Length; i++) {
            if (HaveBuff[i] == id) {
                HaveBuff[i] = 0;
                break;
            }
        }
        // Example: slots 7, 9, 12 with 9 removed become 7, 0, 12; icon 7 stays at the template
        // position and icon 12 moves up to 40 below it.
        for (int i = 0; i < HaveBuff.Length; i++) {
            if (HaveBuff[i] == 0) continue;
            Transform childTran = transform.FindChild(HaveBuff[i].ToString());
            if (childTran == null) continue;
            Vector3 pos1 = Child_Buff.transform.localPosition;
            pos1.y -= (pos * 40);
            childTran.localPosition = pos1;
            pos++;
        }
    }
    IEnumerator CloseOtherEffects(string skillName, string path = null, string texture = null) {
        if (Child_otherBattleEffect == null) {
            Debug.LogError("Child_otherBattleEffect is null");
            yield break;
        }
        // The effect on the other unit is shown for a fixed two seconds before it is stopped and
        // its clip removed; the scale reset undoes any mirroring set when it was opened.
        yield return new WaitForSeconds(2f);
        Child_otherBattleEffect.transform.localScale = new Vector3(1, 1, 1);
        Child_otherBattleEffect.Stop(skillName);
        Child_otherBattleEffect.RemoveClip(skillName);
        Child_otherBattleEffect.enabled = false;
        Child_otherBattleEffect.GetComponent<SpriteRenderer>().enabled = false;
        // Both the clip bundle and the effect texture are released only outside external mode.
        if (path != null && path != string.Empty && !UpdateSystem.IsExternal()) {
            UpdateSystem.Unload(path);
        }
        if (texture != null && texture != string.Empty && !UpdateSystem.IsExternal()) {
            _System.battle.actionInfo.DeleteSkillEffect(texture);
        }
    }
    public IEnumerator OpenOtherEffectsRoutine(string skillName, skillType type, int change, string texture = null) {
        if (Child_otherBattleEffect == null) {
            Debug.LogError("Child_otherBattleEffect is null");
            yield break;
        }
        // The effect is mirrored to the parent's facing only for change 1 with an itself skill or
        // change 0 with an other skill, and only when the parent's x scale is negative; the other
        // combinations force normal scale, and any other change value keeps the current scale.
        switch (change) {
            case 1:
                switch (type) {
                    case skillType.itself:
                        if (transform.parent.localScale.x < 0) {
                            Child_otherBattleEffect.transform.localScale = new Vector3(-1, 1, 1);
                        } else {
                            Child_otherBattleEffect.transform.localScale = new Vector3(1, 1, 1);
                        }
                        break;
                    case skillType.other:
                        Child_otherBattleEffect.transform.localScale = new Vector3(1, 1, 1);
                        break;
                }
                break;
            case 0:
                switch (type) {
                    case skillType.itself:
                        Child_otherBattleEffect.transform.localScale = new Vector3(1, 1, 1);
                        break;
                    case skillType.other:
                        if (transform.parent.localScale.x < 0) {
                            Child_otherBattleEffect.transform.localScale = new Vector3(-1, 1, 1);
                        } else {
                            Child_otherBattleEffect.transform.localScale = new Vector3(1, 1, 1);
                        }
                        break;
                }
                break;
        }
        string loadPath = "Buff/" + skillName;
        // Waits for the clip to load before attaching it; the texture is loaded only outside
        // external mode and only when one is given.
        yield return StartCoroutine(UpdateSystem.Load(loadPath));
        SpriteAnimationClip clip = UpdateSystem.GetLoadResult(loadPath) as SpriteAnimationClip;
        if (!UpdateSystem.IsExternal() && texture != null) {
            _System.battle.actionInfo.LoadSkillEffect(texture);
        }
        Child_otherBattleEffect.enabled = true;
        Child_otherBattleEffect.GetComponent<SpriteRenderer>().enabled = true;
        Child_otherBattleEffect.AddClip(clip);
        Child_otherBattleEffect.Play(skillName);
        // Started without waiting, so this routine ends as soon as the effect plays and the
        // two-second close runs on its own.
        StartCoroutine(CloseOtherEffects(skillName, loadPath, texture));
    }
    public void OpenOtherEffects(string skillName, skillType type, int change, string texture = null) {
        StartCoroutine(OpenOtherEffectsRoutine(skillName, type, change, texture));
    }
    public void OpenitselfEffect(string skillName, int change2 = 1, string texture = null) {
        StartCoroutine(OpenitselfEffectRoutine(skillName, change2, null));
    }
    public IEnumerator OpenitselfEffectRoutine(string skillName, int change2 = 1, string texture = null) {
        if (Child_itselfBatttleEffect == null) {
            Debug.LogError("Child_otherBattleEffect is null");
            yield break;
        }
        // A self effect that is already playing is kept and the new request is dropped.
        if (Child_itselfBatttleEffect.isPlaying) yield break;
        string loadPath = "Buff/" + skillName;
        yield return StartCoroutine(UpdateSystem.Load(loadPath));
        SpriteAnimationClip clip = UpdateSystem.GetLoadResult(loadPath) as SpriteAnimationClip;
        if (!UpdateSystem.IsExternal() && texture != null) {
            _System.battle.actionInfo.LoadSkillEffect(texture);
        }
        Child_itselfBatttleEffect.enabled = true;
        // Negates the current x scale instead of setting it, so each such call on a unit under
        // "Enemy" flips the effect again; CloseitselfEffect does not restore it.
        if (change2 == 2 && transform.parent.parent.name == "Enemy") {
            Child_itselfBatttleEffect.transform.localScale = new Vector3(Child_itselfBatttleEffect.transform.localScale.x * -1, 1, 1);
        }
        Child_itselfBatttleEffect.GetComponent<SpriteRenderer>().enabled = true;
        Child_itselfBatttleEffect.AddClip(clip);
        Child_itselfBatttleEffect.Play(skillName);
        // ClampForever holds the final frame, so the effect stays until CloseitselfEffect.
        Child_itselfBatttleEffect[skillName].wrapMode = WrapMode.ClampForever;
    }
    public void CloseitselfEffect() {
        if (Child_itselfBatttleEffect == null) {
            Debug.LogError("Child_otherBattleEffect is null");
            return;
        }
        Child_itselfBatttleEffect.StopAll();
        Child_itselfBatttleEffect.enabled = false;
        Child_itselfBatttleEffect.GetComponent<SpriteRenderer>().enabled = false;
    }
    public void DeleteBuff(int buffId) {
        if (!_System.dateBase.buffinfo.ContainsKey(buffId)) {
            Debug.LogWarning("[DeleteBuff] not contain buffid " + buffId);
            return;
        }
        buffInfo info = _System.dateBase.buffinfo[buffId];
        if (info == null) return;
        // isBuff 0 marks an entry shown as the self effect; every other value is a stacked icon
        // named by the buff id.
        if (info.isBuff == 0) {
            CloseitselfEffect();
        } else {
            DeleteBuffType(buffId);
        }
    }
}
