/*
 * File-based platform with no online service: Connect and Disconnect do nothing, and saves are
 * plain text files in the SaveDir folder under Application.persistentDataPath.
 */
using System.Runtime.CompilerServices;
using System;
using Cysharp.Threading.Tasks;
using System.IO;
using UnityEngine;

namespace Obmelia
{
    /// <summary>
    /// スチームの処理を流用
    /// </summary>
    /// <remarks>
    /// スチーム以外のプラットフォームのファイルの扱いなどをここから参照できる
    /// </remarks>
    public class DummyPlatform : IPlatform, IPlatformSaveFileRepository
    {
        public const string SaveFolder   = "/SaveDir/";
        public readonly string SaveFilePath;
        
        /// <summary>
        /// プラットフォームへ接続する（処理なし）
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public async UniTask Connect()
        {
        }

        /// <summary>
        /// プラットフォームから切断する（処理なし）
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Disconnect()
        {
        }

        /// <summary>
        /// セーブデータを保存する
        /// </summary>
        /// <param name="fileName">保存先を指定する</param>
        /// <param name="contents">保存する内容</param>
        /// <returns>
        /// 保存の成否
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Save(string fileName, string contents)
        {
            StreamWriter writer;

            // fileName is appended unchanged, so slot1.txt becomes
            // persistentDataPath/SaveDir/slot1.txt. A name containing subfolders resolves into
            // those subfolders, which the next lines create.
            string filePath = Application.persistentDataPath + SaveFolder + fileName;
            string dir      = Path.GetDirectoryName(filePath);

            if (!Directory.Exists(dir))
            {
                try
                {
                    Directory.CreateDirectory(dir);
                }
                catch (Exception)
                {
                    // A failed directory creation is reported as false instead of as an exception.
                    return false;
                }
            }

            // StreamWriter replaces any existing file. Errors while opening or writing happen
            // outside the try and reach the caller.
            writer = new StreamWriter(filePath);

            writer.Write(contents);
            writer.Close();

            return true;
        }

        /// <summary>
        /// セーブデータを読み込む
        /// </summary>
        /// <param name="fileName">読み込みたいパスの指定</param>
        /// <returns>
        /// セーブデータの中身
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string Load(string fileName)
        {
            string filePath = Application.persistentDataPath + SaveFolder + fileName;

            if (!File.Exists(filePath))
            {
                // A missing file reads as an empty string, not null.
                return "";
            }

            StreamReader reader  = new StreamReader(filePath);
            string       content = reader.ReadToEnd();
            reader.Close();

            return content;
        }
    }
}
