// Stand-in for the HoloPlay SDK's RealsenseCalibrator, the RealSense depth camera's hand tracking (a device):
// GetWorldPos gives the position last reported for that hand index.
using System.Collections.Generic;
using UnityEngine;

namespace HoloPlaySDK
{
    public class RealsenseCalibrator
    {
        public static RealsenseCalibrator Instance { get; } = new RealsenseCalibrator();
        readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();

        public Vector3 GetWorldPos(int index) => positions.TryGetValue(index, out var p) ? p : Vector3.zero;

        // What the camera reports for a hand.
        public void Report(int index, Vector3 worldPos) => positions[index] = worldPos;
    }
}
