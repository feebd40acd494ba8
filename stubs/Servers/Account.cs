// Stand-in for the game servers' account store: one account per device, with its player data (a new account starts from data/newaccount.json).
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace Servers
{
    public class AccountPlayer
    {
        public string name;
        public int lv;
        public int gold;
        public int diamond;
    }

    public class AccountTalent
    {
        public int sn;
        public int step;
    }

    public class AccountSkill
    {
        public int sn;
        public int lv;
        public int num;
        public int breakLv;
        public int soltNum;
        public List<AccountTalent> talents = new List<AccountTalent>();
    }

    public class AccountHero
    {
        public int sn;
        public int lv;
    }

    public class AccountItem
    {
        public int sn;
        public int num;
    }

    public class AccountStage
    {
        public int mainLv;
        public int lv;
        public int maxMainLv;
        public int maxLv;
        public List<int> rewards = new List<int>();
    }

    /// <summary>A player's data as the game server keeps it; the field names are the keys of data/newaccount.json.</summary>
    public class AccountData
    {
        public AccountPlayer player = new AccountPlayer();
        public List<AccountSkill> skills = new List<AccountSkill>();
        public List<int> unlockSkills = new List<int>();
        /// <summary>Skill groups of 4 skill SNs each (0 = empty slot).</summary>
        public List<int[]> skillGroups = new List<int[]>();
        public int curGroup;
        public List<AccountHero> heroes = new List<AccountHero>();
        public int selectHero;
        public List<AccountItem> items = new List<AccountItem>();
        public AccountStage stage = new AccountStage();

        /// <summary>The starting data of a new account, read from data/newaccount.json next to the assembly.</summary>
        public static AccountData LoadNew()
        {
            string strPath = Path.Combine(AppContext.BaseDirectory, "data", "newaccount.json");
            return JsonMapper.ToObject<AccountData>(File.ReadAllText(strPath));
        }
    }

    public class Account
    {
        public string strDeviceId;
        public long nOpenId;
        public long nPid;
        public AccountData aData;
    }

    /// <summary>The accounts in memory, looked up by device id (login service) or open id (game server).</summary>
    public class AccountStore
    {
        private readonly Dictionary<string, Account> m_dicByDevice = new Dictionary<string, Account>();
        private readonly Dictionary<long, Account> m_dicByOpenId = new Dictionary<long, Account>();
        private long m_nLastOpenId = 10000;
        private long m_nLastPid = 20000;

        /// <summary>The device's account; a device not seen before gets a new account with the starting data.</summary>
        public Account GetOrCreate(string strDeviceId)
        {
            lock (this)
            {
                Account a;
                if (m_dicByDevice.TryGetValue(strDeviceId, out a))
                    return a;
                a = new Account();
                a.strDeviceId = strDeviceId;
                a.nOpenId = ++m_nLastOpenId;
                a.nPid = ++m_nLastPid;
                a.aData = AccountData.LoadNew();
                m_dicByDevice.Add(strDeviceId, a);
                m_dicByOpenId.Add(a.nOpenId, a);
                return a;
            }
        }

        public Account GetByOpenId(long nOpenId)
        {
            lock (this)
            {
                Account a;
                m_dicByOpenId.TryGetValue(nOpenId, out a);
                return a;
            }
        }

        public int Count
        {
            get { lock (this) return m_dicByDevice.Count; }
        }
    }
}
