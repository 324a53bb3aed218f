/*
 * Splits a byte buffer into a head sized to struct T, which it returns, and the remaining bytes,
 * which it passes back through the ref array.
 */
using System;
using UnityEngine;
using GameFramwork;
using FrameWork.Message;
using FishUnity;

namespace Game_40000104
{
    public class DaltaRia_Read
    {

        public static byte[] RebackStructOfByte<T>(byte[] mainData, ref byte[] btListFishKind) where T : struct
        {
            int nLength = DataParse.GetStructLength<T>();
            byte[] btResult = new byte[nLength];
            // For example, a 100-byte buffer with a 40-byte struct gives a 60-byte tail; a buffer
            // shorter than the struct makes this size negative, and the allocation throws.
            btListFishKind = new byte[mainData.Length - nLength];
            Array.Copy(mainData, 0, btResult, 0, nLength);
            Array.Copy(mainData, nLength, btListFishKind, 0, mainData.Length - nLength);

            return btResult;
        }
    }
}
