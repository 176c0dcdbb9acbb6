using UnityEngine;
using System.IO;

namespace Pririmex
{
    public class ScreenShot : MonoBehaviour
    {
        private const string fileName = "screenshot.png";
        private string filepath; //撮影待ちのファイル

        public void StartCapture()
        {
            filepath = Path.Combine(Application.persistentDataPath, fileName);
            File.Delete(filepath);
            ScreenCapture.CaptureScreenshot(fileName);
        }

        // ファイルができるまで毎フレーム待つ
        void Update()
        {
            if (filepath != null && File.Exists(filepath))
            {
                string path = filepath;
                filepath = null;
                UniqueObject<SnsManager>.instance.OnTakenScreenShot(path);
            }
        }
    }
}
