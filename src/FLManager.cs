/*
 * Only nested data classes are declared here, carrying salary and forced-levy state into
 * `FengluUI`: `FLDate` for the full panel fill in `SetUI` and `QZDate` for the refresh in
 * `SetQZUI`. Count and cost fields come in two sets, plain and JiangHun, one per levy type.
 */
using UnityEngine;

public class FLManager : MonoBehaviour {

	public class FLDate
	{//俸禄总界面传输数据结构
		//官职
		public  string Postion;
		//声望
		public  int CurReputation;
		//能否领取俸禄
		public  bool  CanGetSalary;
		//能否强征
		public  bool CanForce;
		//铜钱
		public  int Coin;
        public int Jianghun;
        
        /// <summary>
        /// Gold costs for batches of 1, 10 and 20; `FengluUI` uses them when `QZType` is 1 and the
        /// JiangHun set when it is 2.
        /// </summary>
        public int UseGold;
        public int UseGold10;
        public int UseGold20;
        //强征效果
        public string Event;
		//强征所需银两
		public int qiangzheng_money;
		//还可强征次数
		public int haveForce;
		//强征总次数
		public int maxForce;

        public bool JiangHunCanForce;

        //还可强征次数
        public int JiangHunHaveForce;

        public int UseJiangHunGold;
        public int UseJiangHunGold10;
        public int UseJiangHunGold20;
	}

	public class QZDate
	{//强征传输数据结构

		public  int UseGold;
		public  int UseGold10;
		public  int UseGold20;
		//谁否可以强征
		public  bool CanForce;
		//效果信息
		public  string Event;

		//还可强征次数
		public int haveForce;
		//强征总次数
		public int maxForce;

        public bool JiangHunCanForce;

        //还可强征次数
        public int JiangHunHaveForce;

        public int UseJiangHunGold;
        public int UseJiangHunGold10;
        public int UseJiangHunGold20;
	}






}
