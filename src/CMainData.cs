/// <summary>
/// Fields have no checks; gold and assets are long here, while CPlayerInfo keeps gold as int.
/// </summary>
public class CMainData
{
   //user info
       public int maxExperience;
        public int gender;
        public long assets;
        public long gold;
        public string userAccount;
        public string userRoleName;
        /// <summary>
        /// Starts at -1, so an unset id reads differently from the int default 0.
        /// </summary>
        public int userId = -1;
        public int userRoleId;
        public int level;
        public int curExperience;
        public int occupationId;
        public int contryId;
        public string newbirdtaskid;
        public int reputation;
        public long jianghun;
        public int legionId;
        public int avataId;
        public int userOwnTaskNum;//Number of new task curreyt user had
        public int worldBossState;//(0, -1, -2 Can’t get in   -6   Get in)
        public int worldBossInUserId;
        public int worldBossInUserRoleId;
        public int vipLevel;//user vip level
        public int costReputation;//cost reputation to get exchange item
        public bool isNewBird;
        public int newbieGuideStrongStageId;
        public int newbieGuideWeakStageId;
        public int newbieGuideType;

}
