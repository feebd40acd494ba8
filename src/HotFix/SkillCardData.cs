/*
 * Plain holder for one card's skill number and flags, read by ScrollCellContent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix
{
    public class SkillCardData
    {
        public SkillData m_aSkillData;
        public bool bUnLock;
        public int nSN;
        public bool bEmpty;
    }
}
