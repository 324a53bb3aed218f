/*
 * Gives each fish kind of game 40000100 a fixed int value: the named kinds run 1 through 31 with
 * no gaps, and enFishKind_No takes the next value.
 */
using UnityEngine;
using System;                               // enum

namespace Game_40000100
{
    public enum enFishKind_40000100 : int
    {
        enFishKind_1 = 1,
        enFishKind_2 = 2,
        enFishKind_3 = 3,
        enFishKind_4 = 4,
        enFishKind_5 = 5,
        enFishKind_6 = 6,
        enFishKind_7 = 7,
        enFishKind_8 = 8,
        enFishKind_9 = 9,
        enFishKind_10 = 10,
        enFishKind_11 = 11,
        enFishKind_12 = 12,
        enFishKind_13 = 13,
        enFishKind_14 = 14,
        enFishKind_15 = 15,
        enFishKind_16 = 16,
        enFishKind_17 = 17,
        enFishKind_18 = 18,
        enFishKind_19 = 19,
        enFishKind_20 = 20,
        enFishKind_21 = 21,
        enFishKind_22 = 22,
        enFishKind_23 = 23,
        enFishKind_24 = 24,
        enFishKind_25 = 25,
        enFishKind_26 = 26,
        enFishKind_27 = 27,
        enFishKind_28 = 28,
        enFishKind_29 = 29,
        enFishKind_30 = 30,
        enFishKind_31 = 31,
        /// <summary>
        /// 32 is one past the last kind, so a test of kind &gt;= 1 &amp;&amp; kind &lt; 32 admits
        /// exactly the 31 named kinds.
        /// </summary>
        enFishKind_No = 32        	// 鱼种错误
    };
}
