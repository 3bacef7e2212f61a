using System;
using UnityEngine;

namespace HoloPlaySDK {
    /// <summary>
    /// Enum button codes.
    /// </summary>
    public enum HP_Button {
        /// <summary>
        /// The names do not follow the numeric order: FOUR is 2 and THREE is 3.
        /// </summary>
        ONE = 0,
        TWO = 1,
        FOUR = 2,
        THREE = 3,
        HOME = 4,
    }
}
