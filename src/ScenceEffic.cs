/*
 * Animates scene sprite effects by stepping the texture offsets of MeshRenderers through frame
 * tables, and bobs the water indicator and building tips while they face a target. Each coroutine
 * reschedules itself and carries a time stamp (effsystime, watersystime, now_systime); a chain
 * exits once its stamp no longer matches or isOpenEffect is false, so starting a new chain
 * replaces the old one. Entries 0 to 2 are building effects switched by name, entry 3 has its own
 * loop, entry 6 is the lucky-tree burst and entry 7 is the water indicator. The static
 * isHaveruyiguo keeps the water hidden.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;

public class ScenceEffic : MonoBehaviour
{
    /// <summary>
    /// Billboards call LookAt on the local position of targer or targerBuilding plus the offset
    /// targerPos.
    /// </summary>
    [SerializeField]
    Transform targer;
    [SerializeField]
    Transform targerBuilding;

    [SerializeField]
    Vector3 targerPos;

    /// <summary>
    /// Renderers in effic share one frame index, count, which steps through the texture offsets in
    /// offic.
    /// </summary>
    [System.Serializable]
    public class CEffic
    {
        public MeshRenderer[] effic;
        public Vector2[] offic;
        public int count;
    }

    public CEffic[] scenceEffic;
    Vector3 waterPos;
    Vector3 silverPos_g;
    Vector3 silverPos_y;
    [SerializeField]
    int playLuckyEffectMaxCount;
    int playLuckyEffectCurCount = 0;
    float EffectY;
    bool isOpenEffect = false;

    /// <summary>
    /// While true, setwater always hides the water; CloseOneBuildingTip clears it.
    /// </summary>
    public static bool isHaveruyiguo = false;



    /// <summary>
    /// Records the water indicator's base position from entry 7, so scenceEffic needs at least
    /// eight entries, then starts the effect loop.
    /// </summary>
    private void Start()
    {
        waterPos = scenceEffic[7].effic[0].transform.localPosition;
        EffectY = waterPos.y;
        SetEffect(true);
    }


    /// <summary>
    /// Opening stamps a new effect chain. Closing starts nothing; running chains exit on their next
    /// pass because the flag is false.
    /// </summary>
    public void SetEffect(bool isOpenEffect)
    {
        this.isOpenEffect = isOpenEffect;
        if (isOpenEffect)
        {
            effsystime = Time.timeSinceLevelLoad;
            StartCoroutine(EfficUpdate(effsystime));
        }
    }

	void Awake(){
		// Runs before Start and hides the three named building effects.
		close_eff ();
	}

	void close_eff(){
		set_scence_eff ("challenge",false);
		set_scence_eff ("hero",false);
		set_scence_eff ("blacksmith",false);
	}

	/// <summary>
	/// Waits 1.5 s before switching; the caller must run it with StartCoroutine.
	/// </summary>
	public IEnumerator LoadSingelEff(string name,bool on){
		yield return new WaitForSeconds(1.5f);
		set_scence_eff (name, on);
	}

	/// <summary>
	/// Names other than the three cases are ignored.
	/// </summary>
	public void set_scence_eff(string name,bool on){
		bool open = on;
		switch (name) {
		case "challenge":
			scenceEffic[1].effic[0].gameObject.SetActiveRecursively(on);
			scenceEffic[1].effic[1].gameObject.SetActiveRecursively(on);
			scenceEffic[1].effic[2].gameObject.SetActiveRecursively(on);
			scenceEffic[1].effic[3].gameObject.SetActiveRecursively(on);
			break;
		case "blacksmith":
			scenceEffic[0].effic[0].gameObject.SetActiveRecursively(on);
			break;
		case "hero":
			scenceEffic[2].effic[0].gameObject.SetActiveRecursively(on);
			scenceEffic[2].effic[1].gameObject.SetActiveRecursively(on);
			break;
		}
	}

	float effsystime = 0;
    /// <summary>
    /// Only entries 0 to 2 get their offsets set here, so they always face targerBuilding. After
    /// 0.1 s the frame index of every entry except 3 advances and wraps; with four frames it runs
    /// 0, 1, 2, 3, 0.
    /// </summary>
    IEnumerator EfficUpdate(float systime)
    {
        if (!isOpenEffect || systime != effsystime)
            yield break;

        for (int i = 0; i < scenceEffic.Length; i++)
        {
            if (i >= 3) continue;
            for (int j = 0; j < scenceEffic[i].effic.Length; j++)
            {
                scenceEffic[i].effic[j].material.mainTextureOffset = scenceEffic[i].offic[scenceEffic[i].count];
				if(i<6){
					scenceEffic[i].effic[j].transform.LookAt(targerBuilding.localPosition + targerPos, new Vector3(0, 90, 0));
				}else{
					scenceEffic[i].effic[j].transform.LookAt(targer.localPosition + targerPos, new Vector3(0, 90, 0));
				}
            }
        }
        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < scenceEffic.Length; i++)
        {
            if (i != 3)
                scenceEffic[i].count = scenceEffic[i].offic.Length > scenceEffic[i].count + 1 ? scenceEffic[i].count + 1 : 0;
        }


        StartCoroutine(EfficUpdate(systime));

    }

    /// <summary>
    /// Steps entry 3. On the last frame it hides the renderers, resets to frame 0 and pauses 1.5 s.
    /// When the index is 0 it shows them again. The current offset is applied after each wait.
    /// </summary>
    IEnumerator Effic1Update(float systime)
    {
        if (!isOpenEffect || systime != effsystime)
            yield break;
        if (scenceEffic[3].count == (scenceEffic[3].offic.Length - 1))
        {

            for (int i = 0; i < scenceEffic[3].effic.Length; i++)
            {

                scenceEffic[3].effic[i].enabled = false;


            }
            scenceEffic[3].count = 0;
            yield return new WaitForSeconds(1.5f);
        }
        else
        {
            if (scenceEffic[3].count == 0)
            {
                for (int i = 0; i < scenceEffic[3].effic.Length; i++)
                {
                    scenceEffic[3].effic[i].enabled = true;
                }

            }
            scenceEffic[3].count = scenceEffic[3].offic.Length > scenceEffic[3].count + 1 ? scenceEffic[3].count + 1 : 0;
            yield return new WaitForSeconds(0.1f);
        }


        for (int i = 0; i < scenceEffic[3].effic.Length; i++)
        {
            scenceEffic[3].effic[i].material.mainTextureOffset = scenceEffic[3].offic[scenceEffic[3].count];
        }
        StartCoroutine(Effic1Update(systime));
    }


    /// <summary>
    /// Shows entry 6 at frame 0 facing the target. Its count is not reset, so the following frames
    /// continue from wherever the index stands.
    /// </summary>
    public void PlayLuckyTreeEffect()
    {
        scenceEffic[6].effic[0].enabled = true;
        scenceEffic[6].effic[0].material.mainTextureOffset = scenceEffic[6].offic[0];
        scenceEffic[6].effic[0].transform.LookAt(targer.localPosition + targerPos, new Vector3(0, 90, 0));
        StartCoroutine(PlayTreeEffect());
    }


    /// <summary>
    /// Every 0.1 s it applies the next frame. Each wrap to frame 0 counts one pass and adds a 0.5 s
    /// pause; after the last pass the renderer is hidden and the counter is reset.
    /// </summary>
    IEnumerator PlayTreeEffect()
    {
        if (playLuckyEffectCurCount > playLuckyEffectMaxCount)
        {
            playLuckyEffectCurCount = 0;
            scenceEffic[6].effic[0].enabled = false;
            yield break;
        }


        yield return new WaitForSeconds(0.1f);

        scenceEffic[6].effic[0].material.mainTextureOffset = scenceEffic[6].offic[scenceEffic[6].count];
        scenceEffic[6].count = scenceEffic[6].offic.Length > scenceEffic[6].count + 1 ? scenceEffic[6].count + 1 : 0;

        if (scenceEffic[6].count == 0)
        {
            playLuckyEffectCurCount++;
            yield return new WaitForSeconds(0.5f);
        }

        StartCoroutine(PlayTreeEffect());
    }

    public void SetIsWater(bool isWater)
    {
        StartCoroutine(setwater(isWater));
    }

    /// <summary>
    /// Yields once, then hides the water if the building has no lucky tree or the static flag is
    /// set; otherwise it follows isWater.
    /// </summary>
    IEnumerator setwater(bool isWater)
    {
        yield return new WaitForSeconds(0);
		Transform LuckyTreeMod = ScenceManager.Building.transform.FindChild("luckyTree");
		if(LuckyTreeMod==null){
			CloseWater();
			yield break;
		}
        if (isHaveruyiguo)
        {
            CloseWater();
            yield break;
        }
        if (isWater)
        {
            ShowWater();
        }
        else
        {
            CloseWater();
        }

    }
    bool isCloseWater = false;
    /// <summary>
    /// A new stamp makes any earlier PlayWater chain exit.
    /// </summary>
    void ShowWater()
    {
        isCloseWater = false;

        scenceEffic[7].effic[0].enabled = true;
        watersystime = Time.timeSinceLevelLoad;
        StartCoroutine(PlayWater(watersystime));
    }

    float watersystime = 0;
    DamageType waterMoveType;
    /// <summary>
    /// Every 0.4 s it moves the indicator 0.1 down or up, flipping waterMoveType so it bobs between
    /// two heights, and keeps it facing the target.
    /// </summary>
    IEnumerator PlayWater(float systime)
    {
        if (!isOpenEffect || systime != watersystime)
            yield break;
        if (isCloseWater)
            yield break;
        yield return new WaitForSeconds(0.4f);

        switch (waterMoveType)
        {
            case DamageType.minus:
                {
                    waterPos.y -= 0.1f;
                    waterMoveType = DamageType.plus;
                    break;
                }
            case DamageType.plus:
                {
                    waterPos.y += 0.1f;
                    waterMoveType = DamageType.minus;
                    break;
                }
            default:
                break;
        }


        scenceEffic[7].effic[0].transform.LookAt(targer.localPosition + targerPos, new Vector3(0, 90, 0));
        scenceEffic[7].effic[0].transform.localPosition = waterPos;

        StartCoroutine(PlayWater(systime));
    }

    /// <summary>
    /// The flag stops the running PlayWater chain on its next pass.
    /// </summary>
    void CloseWater()
    {
        isCloseWater = true;
        scenceEffic[7].effic[0].enabled = false;
    }








    /// <summary>
    /// CurPos is the working position written to the tip; StartY is its base height.
    /// </summary>
    [System.Serializable]
    public class CBuilding
    {
        public MeshRenderer BuildingTip;
        public string name;
        public string strFunction;
        public Vector3 CurPos;
        public int StartY;
        public bool isOpen;

    }
    public CBuilding[] building;
    bool isBuildingOpen;

    /// <summary>
    /// tip must not be longer than building. Each tip resets to StartY and faces the target, then
    /// one bobbing chain drives all of them.
    /// </summary>
    public void OpenBuildingTip(bool[] tip)
    {
        isBuildingOpen = true;
        for (int i = 0; i < tip.Length; i++)
        {
            building[i].isOpen = tip[i];
            building[i].CurPos = building[i].BuildingTip.transform.localPosition;
            building[i].CurPos.y = building[i].StartY;
            building[i].BuildingTip.transform.LookAt(targer.localPosition + targerPos, new Vector3(0, 90, 0));
        }

        FunctionTip();
    }

    /// <summary>
    /// Hides every tip and resets its height; the position is written back only if tips had been
    /// opened. It also clears the water suppression flag.
    /// </summary>
    public void CloseOneBuildingTip()
    {
        for (int i = 0; i < building.Length; i++)
        {
            building[i].isOpen = false;
            building[i].BuildingTip.transform.GetComponent<MeshRenderer>().enabled = false;
            building[i].CurPos.y = building[i].StartY;
            if (isBuildingOpen)
                building[i].BuildingTip.transform.localPosition = building[i].CurPos;
        }



        isHaveruyiguo = false;
        isBuildingOpen = false;
    }

    /// <summary>
    /// Only clears isOpen for the first b.Length tips; their renderers are hidden on the next
    /// Function pass.
    /// </summary>
    public void CloseOneBuildingTip(bool[] b)
    {
        for (int i = 0; i < b.Length; i++)
        {
            building[i].isOpen = false;
        }
    }

    float bulidingsystime;
    DamageType bullidingMoveType;
    private void FunctionTip()
    {
        // A new stamp makes any earlier Function chain exit.
        float systime = Time.timeSinceLevelLoad;
        now_systime = systime;
        StartCoroutine(Function(now_systime));
    }
    float now_systime = 0;
    /// <summary>
    /// Each pass sets each tip's visibility from isOpen and moves open tips 0.1 in the current
    /// direction, then flips the direction after 0.4 s, so tips bob around StartY.
    /// </summary>
    IEnumerator Function(float now_time)
    {
        if (!isOpenEffect || now_time != now_systime)
            yield break;

        for (int i = 0; i < building.Length; i++)
        {
            building[i].BuildingTip.transform.GetComponent<MeshRenderer>().enabled = building[i].isOpen;
            if (building[i].isOpen)
            {
                switch (bullidingMoveType)
                {
                    case DamageType.plus:
                        building[i].CurPos.y += 0.1f;
                        break;
                    case DamageType.minus:
                        building[i].CurPos.y -= 0.1f;
                        break;
                    default:
                        break;
                }
                building[i].BuildingTip.transform.localPosition = building[i].CurPos;
            }

        }
        yield return new WaitForSeconds(0.4f);
        switch (bullidingMoveType)
        {
            case DamageType.plus:
                bullidingMoveType = DamageType.minus;
                break;
            case DamageType.minus:
                bullidingMoveType = DamageType.plus;
                break;
            default:
                break;
        }
        StartCoroutine(Function(now_time));

    }


    void Update()
    {
        if (!isOpenEffect)
            return;

        for (int i = 0; i < building.Length; i++)
        {
            building[i].BuildingTip.transform.LookAt(targer.localPosition + targerPos, new Vector3(0, 90, 0));
        }
    }
}
