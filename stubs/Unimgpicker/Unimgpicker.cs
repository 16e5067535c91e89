// Stand-in for the Unimgpicker plug-in (Kakera): opens the device's gallery to pick an image.
// The picked file is the one named by the environment variable GAME_PICK_IMAGE.
using System;
using System.IO;
using UnityEngine;

namespace Kakera
{
    public class Unimgpicker : MonoBehaviour
    {
        // Seconds the gallery takes to answer.
        const float AnswerSeconds = 0.1f;

        public event Action<string> Completed;
        public event Action<string> Failed;

        // Completed gets the picked file's path on a coming frame; Failed gets a message when no
        // image is picked.
        public void Show(string title, string outputFileName, int maxSize)
        {
            StandIn.Report("[Gallery] image picker shown: " + title);
            StandIn.Later(AnswerSeconds, () =>
            {
                string picked = Environment.GetEnvironmentVariable("GAME_PICK_IMAGE");
                if (string.IsNullOrEmpty(picked))
                {
                    StandIn.Report("[Gallery] no image picked");
                    if (Failed != null) Failed("No image was picked.");
                }
                else if (!File.Exists(picked))
                {
                    StandIn.Report("[Gallery] picked image missing: " + picked);
                    if (Failed != null) Failed("Image file not found: " + picked);
                }
                else
                {
                    string path = Path.GetFullPath(picked);
                    StandIn.Report("[Gallery] image picked: " + path);
                    if (Completed != null) Completed(path);
                }
            });
        }
    }
}
