/*
 * Fills the salary panel and runs the forced-levy purchase flow. `SetUI` (full data) and `SetQZUI`
 * (refresh) copy both levy types' counts and costs into `mdate`. `QZType` (1 or 2, switched by
 * `SetType`) then picks which set drives `qz`, the three cost fields and the remaining-count
 * label. `More_Qiangzheng` checks `qz` and `cha` against the batch size and opens a gold
 * confirmation box. The two private send methods check gold and send "Palace.getForceReplyBatch".
 * `set_qiangzhenguse` redraws the cost labels after any change to type, batch or data.
 */
using UnityEngine;

public class FengluUI : MonoBehaviour {
	public UILabel effect_explain;
	public UILabel fenglu_yingliang;
	public UILabel qiangzheng_yuanbao;
	public int qiangzheng_money_1;
	public int qiangzheng_money_10;
	public int qiangzheng_money_20;
	/// <summary>
	/// Batch size of a levy. Code here tests for 1, 10 and 20, and `SetUI` resets it to 1.
	/// </summary>
	public int qiangzhengTimes = 1;
	public UILabel shengwang;
	public UILabel zhiwei;

    public UnityEngine.Transform lingqu;
    public UIImageButton qiangzheng;

    public UILabel qiangzheng_assets;

    public UILabel assets;
	public UILabel gold;
	public UILabel reputation;
    public UILabel jianghun;

	public UITexture warmming1;
	public UITexture warmming2;
	public UICheckbox QZ_JH;
	public UICheckbox QZ_YL;
	public UISprite QZ_icon;
	//俸禄数量
	private int fenglu;
	//强征所需银两
	private int qiangzheng_money;

	//强征次数显示
	public UILabel strong_times;
	//能否强征
	private int cha;
	//能否强征（控制前端提示消息不同）
	private bool qz;

	// Use this for initialization
	void Start () {
	
	}

	#region 信息填充
	public void Set_strong_time (int min,int max)
	{
		// Max -1 means no daily cap: the label switches to the unlimited text and `cha` becomes
		// 999, so every batch up to 20 passes.
		if (max != -1) 
		{
			strong_times.text = MutliLanguage.GetText("palace_code_fengluui_today_can_force_info") + min + "/" + max ;
			// A call (3, 10) shows "3/10" after the prefix and sets `cha` to 7, so a single levy
			// passes and batches of 10 or 20 are refused.
			cha = max-min;
		} 
		else 
		{
			strong_times.text = MutliLanguage.GetText("palace_code_fengluui_today_can_force_unlimit");
			cha = 999;
		}
	}

	public void Setmoney()
	{
		CMainData MainDate=_System.gamedate.GetMainDate();
		_System.gamedate.SetMoney(assets,MainDate.assets );
		_System.gamedate.SetMoney(gold,MainDate.gold);
		_System.gamedate.SetMoney(reputation,MainDate.reputation);
        _System.gamedate.SetMoney(jianghun, MainDate.jianghun);
    }

    /// <summary>
    /// Keeps both levy types' values so `SetType` can switch without another server message.
    /// </summary>
    private FLManager.QZDate mdate = new FLManager.QZDate();
	/// <summary>
	/// 俸禄信息填充
	/// </summary>
	/// <param name="_DATE">Date.</param>
	public void SetUI(FLManager.FLDate _DATE)
	{
        // Every count and cost field is copied, but not `Event`, which `SetUI` writes to its label
        // directly.
        mdate.haveForce = _DATE.haveForce;

        mdate.JiangHunHaveForce = _DATE.JiangHunHaveForce;

        mdate.CanForce = _DATE.CanForce;

        mdate.JiangHunCanForce = _DATE.JiangHunCanForce;
        mdate.maxForce = _DATE.maxForce;
        mdate.UseJiangHunGold = _DATE.UseJiangHunGold;
        mdate.UseJiangHunGold10 = _DATE.UseJiangHunGold10;
        mdate.UseJiangHunGold20 = _DATE.UseJiangHunGold20;

        mdate.UseGold = _DATE.UseGold;
        mdate.UseGold10 = _DATE.UseGold10;
        mdate.UseGold20 = _DATE.UseGold20;
		// Resetting to 1 makes `set_qiangzhenguse` show the single-levy cost.
		qiangzhengTimes=1;
		Setmoney ();
		fenglu_yingliang.text=_DATE.Coin.ToString();
		fenglu=_DATE.Coin;

		qiangzheng_money = _DATE.qiangzheng_money;

		bool _canFeng=_DATE.CanGetSalary;
		qz = QZType == 2 ? _DATE.JiangHunCanForce : _DATE.CanForce;

		// When `qz` is false the cost fields keep their previous values, and `set_qiangzhenguse`
		// shows the used-up text instead.
		if(qz)
		{
			qiangzheng_money_1 = QZType == 2 ? _DATE.UseJiangHunGold : _DATE.UseGold;
			qiangzheng_money_10 = QZType == 2 ? _DATE.UseJiangHunGold10 : _DATE.UseGold10;
			qiangzheng_money_20 = QZType == 2 ? _DATE.UseJiangHunGold20 : _DATE.UseGold20;
			qiangzheng_yuanbao.text = qiangzheng_money_1.ToString() ;
			qiangzheng_assets.text = qiangzheng_money.ToString();
			effect_explain.text=_DATE.Event.ToString();
        }

        set_qiangzhenguse();
		int _shengwang=_DATE.CurReputation;
		int _maxSW=_System.gamedate.GetMainDate().reputation;
        // Zero reputation shows blank text during strong guidance, and the green max-position text
        // otherwise. `warmming1` is not touched in those two branches.
        if (StrongGuidanceManager.isStrongGuide && _shengwang == 0)
        {
            shengwang.text = string.Empty;
        }
        else if (_shengwang == 0)
        {
            shengwang.text = "[00CC00]" + MutliLanguage.GetText("palace_code_fengluui_have_reach_max_position");
        }
        else if (_shengwang <= _System.gamedate.GetMainDate().costReputation)
        {
            shengwang.text = "[00CC00]" + _shengwang.ToString();
            warmming1.enabled = true;
        }
        else
        {
            shengwang.text = "[ff2222]" + _shengwang.ToString();
            warmming1.enabled = false;
        }

        zhiwei.text=_DATE.Postion.ToString();


		if(_canFeng)
		{
			warmming2.enabled=true;
		}
		else
		{
			warmming2.enabled=false;
		}


		
		// Shows the count of the selected levy type; SetType refreshes it on a switch.
		Set_strong_time(QZType == 2 ? mdate.JiangHunHaveForce : mdate.haveForce,mdate.maxForce);
	}

	/// <summary>
	/// 设置领取label
	/// </summary>
	/// <param name="lq">If set to <c>true</c> can feng lu.</param>
	public void SetLingqu(bool lq)
	{
		// Only disables: passing true leaves the button as it is, so a greyed button is never
		// restored here.
		if(!lq)
		{
			lingqu.transform.collider.enabled = false;
			UISlicedSprite _bg=lingqu.transform.FindChild("Background").GetComponent<UISlicedSprite>();
			
			lingqu.GetComponent<UIImageButton>().normalSprite="btn_grey";
			_bg.spriteName="btn_grey";
		}
	}
	/// <summary>
	/// 设置按钮状态
	/// </summary>
	/// <param name="lq">If set to <c>true</c> can feng lu</param>
	/// <param name="qz">If set to <c>true</c> can strong force.</param>
	private void SetButton(bool lq,bool qz)
	{
		// Acts only when `qz` is false, greying the levy button and disabling its collider.
		if(!qz)
		{
			UISlicedSprite _bg2=qiangzheng.transform.FindChild("Background").GetComponent<UISlicedSprite>();
			_bg2.spriteName="btn_grey";
			qiangzheng.transform.collider.enabled=false;
		}
	}
	/// <summary>
	/// 强征信息填充
	/// </summary>
	/// <param name="qzdate">Qzdate.</param>
	public void SetQZUI(FLManager.QZDate qzdate)
	{
        mdate.haveForce = qzdate.haveForce;

        mdate.JiangHunHaveForce = qzdate.JiangHunHaveForce;

        mdate.CanForce = qzdate.CanForce;

        mdate.JiangHunCanForce = qzdate.JiangHunCanForce;
        mdate.maxForce = qzdate.maxForce;
        mdate.UseJiangHunGold = qzdate.UseJiangHunGold;
        mdate.UseJiangHunGold10 = qzdate.UseJiangHunGold10;
        mdate.UseJiangHunGold20 = qzdate.UseJiangHunGold20;

        mdate.UseGold = qzdate.UseGold;
        mdate.UseGold10 = qzdate.UseGold10;
        mdate.UseGold20 = qzdate.UseGold20;
        Setmoney();
        // A null `Event` keeps the previous effect text.
        if (qzdate.Event != null) 
        {
            effect_explain.text = qzdate.Event.ToString();
        }

        // A `QZType` other than 1 or 2 would leave `qz` and costs unchanged; `SetType` only
        // assigns 1 or 2.
        if(QZType==1)
        {
            qz = mdate.CanForce;

            qiangzheng_money_1 = mdate.UseGold;
            qiangzheng_money_10 = mdate.UseGold10;
            qiangzheng_money_20 = mdate.UseGold20;
            Set_strong_time(mdate.haveForce, mdate.maxForce);
        }
        else if(QZType==2)
        {
            qz = mdate.JiangHunCanForce;
            qiangzheng_money_1 = mdate.UseJiangHunGold;
            qiangzheng_money_10 = mdate.UseJiangHunGold10;
            qiangzheng_money_20 = mdate.UseJiangHunGold20;
            Set_strong_time(mdate.JiangHunHaveForce, mdate.maxForce);
        }

        set_qiangzhenguse();
    }

    #endregion

    #region
    /// <summary>
    /// 强征
    /// </summary>
    private void Qiangzheng()
	{
		// Checks the single-levy cost against current gold; on a shortfall it shows the warning
		// and sends nothing.
		if(qiangzheng_money_1>_System.gamedate.GetMainDate().gold)
		{
			UISystemManager.uiManager.Warm_Less_gold();
			return ;
		}
		Sfs2X.Entities.Data.SFSObject obj=new Sfs2X.Entities.Data.SFSObject();
		// Tells the server the batch size and which levy type to use.
		obj.PutInt("times",1);
		obj.PutInt("forceReplyType",QZType);

		_System.netWorld.Sendqestion("Palace.getForceReplyBatch",obj,false);
	}
	/// <summary>
	/// 强征
	/// </summary>
	private void Qiangzheng_n()
	{
		// Any batch size other than 10 is sent as 20.
		if(qiangzhengTimes==10)
		{
			if(qiangzheng_money_10>_System.gamedate.GetMainDate().gold)
			{
				UISystemManager.uiManager.Warm_Less_gold();
				return ;
			}
			Sfs2X.Entities.Data.SFSObject obj=new Sfs2X.Entities.Data.SFSObject();
			obj.PutInt("times",10);
			obj.PutInt("forceReplyType",QZType);
			
			_System.netWorld.Sendqestion("Palace.getForceReplyBatch",obj,false);
		}
		else
		{
			if(qiangzheng_money_20>_System.gamedate.GetMainDate().gold)
			{
				UISystemManager.uiManager.Warm_Less_gold();
				return ;
			}
			Sfs2X.Entities.Data.SFSObject obj=new Sfs2X.Entities.Data.SFSObject();
			obj.PutInt("times",20);
			obj.PutInt("forceReplyType",QZType);
			
			_System.netWorld.Sendqestion("Palace.getForceReplyBatch",obj,false);
		}
	}
	public void More_Qiangzheng()
	{
		// When `qz` is false the used-up message shows whatever the batch size.
		if(!qz)
		{
			UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("palace_code_fengluui_force_time_use_up"),2);
			return ;
		}
		// With `cha` 7 and batch 10 the not-enough message shows. A batch size outside 1, 10 and
		// 20 passes these checks but opens no box below.
		switch(qiangzhengTimes)
		{
		case 1:
			if(cha<1)
			{
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("palace_code_fengluui_force_time_not_enough"),2);
				return ;
			}
			break;
		case 10:
			if(cha<10)
			{
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("palace_code_fengluui_force_time_not_enough"),2);
				return ;
			}
			break;
		case 20:
			if(cha<20)
			{
				UISystemManager.uiManager.Load_Tx_Warming(MutliLanguage.GetText("palace_code_fengluui_force_time_not_enough"),2);
				return ;
			}
			break;
		}
		if(qiangzhengTimes==1)
		{
			// Method names are passed as strings, so renaming `Qiangzheng` or `Qiangzheng_n`
			// requires updating these calls.
			UISystemManager.uiManager.GoldUseMessageBox(transform, "Qiangzheng",qiangzheng_money_1,"Qiangzheng",MutliLanguage.GetText("palace_code_fengluui_do_you_confirm"), MutliLanguage.GetText("palace_code_fengluui_use_gold_to_force_1"),32);
		}
		else if (qiangzhengTimes==10)
		{
			UISystemManager.uiManager.GoldUseMessageBox(transform, "Qiangzheng",qiangzheng_money_10,"Qiangzheng_n",MutliLanguage.GetText("palace_code_fengluui_do_you_confirm"), MutliLanguage.GetText("palace_code_fengluui_use_gold_to_force_10"),32);
		}
		else if (qiangzhengTimes==20)
		{
			UISystemManager.uiManager.GoldUseMessageBox(transform, "Qiangzheng",qiangzheng_money_20,"Qiangzheng_n",MutliLanguage.GetText("palace_code_fengluui_do_you_confirm"), MutliLanguage.GetText("palace_code_fengluui_use_gold_to_force_20"),32);
		}
		
	}

    private void set_qiangzhenguse()
    {
        // The gold label shows the batch cost, and the assets label shows `qiangzheng_money` times
        // the batch size. At 500 per levy, a batch of 10 shows 5000.
        if(qiangzhengTimes==1)
        {
            if (qz)
            {
                qiangzheng_yuanbao.text = qiangzheng_money_1.ToString();
                qiangzheng_assets.text = qiangzheng_money.ToString();
            }
            else
            {
                qiangzheng_yuanbao.text = MutliLanguage.GetText("palace_code_fengluui_today_force_time_use_up");
                qiangzheng_assets.text = string.Empty;
            }
        }
        else if(qiangzhengTimes == 10)
        {
            if (qz)
            {
                qiangzheng_yuanbao.text = qiangzheng_money_10.ToString();
                qiangzheng_assets.text = (qiangzheng_money *10 ).ToString();
            }
            else
            {
                qiangzheng_yuanbao.text = MutliLanguage.GetText("palace_code_fengluui_today_force_time_use_up");
                qiangzheng_assets.text = string.Empty;
            }
        }
        else
        {
            // Every batch size other than 1 or 10 is drawn as 20.
            if (qz)
            {
                qiangzheng_yuanbao.text = qiangzheng_money_20.ToString();
                qiangzheng_assets.text = (qiangzheng_money * 20).ToString();
            }
            else
            {
                qiangzheng_yuanbao.text = MutliLanguage.GetText("palace_code_fengluui_today_force_time_use_up");
                qiangzheng_assets.text = string.Empty;
            }
        }
        
    }

    /// <summary>
    /// 1 selects the plain set with the `QZ_YL` checkbox and "assets" icon; 2 selects the JiangHun
    /// set.
    /// </summary>
    private int QZType = 1;

    public void SetType(string t)
	{
		// Unknown strings do nothing. Each case syncs both checkboxes and the icon, reloads `qz`,
		// costs and count from `mdate`, then redraws.
		switch(t)
		{
		case "QZ_YL":
			QZType=1;
			QZ_JH.isChecked=false;
			QZ_YL.isChecked=true;
			QZ_icon.spriteName="assets";
			QZ_icon.MakePixelPerfect();

                qz = mdate.CanForce;

                qiangzheng_money_1 = mdate.UseGold;
                qiangzheng_money_10 = mdate.UseGold10;
                qiangzheng_money_20 = mdate.UseGold20;
                Set_strong_time(mdate.haveForce, mdate.maxForce);


                set_qiangzhenguse();
            break;

		case "QZ_JH":
			QZ_JH.isChecked=true;
			QZ_YL.isChecked=false;
			QZType=2;
			QZ_icon.spriteName="jianghun";
			QZ_icon.MakePixelPerfect();

                qz = mdate.JiangHunCanForce;
                qiangzheng_money_1 = mdate.UseJiangHunGold;
                qiangzheng_money_10 = mdate.UseJiangHunGold10;
                qiangzheng_money_20 = mdate.UseJiangHunGold20;
                Set_strong_time(mdate.JiangHunHaveForce, mdate.maxForce);
                set_qiangzhenguse();
                break;
        }
    }
    #endregion
}
