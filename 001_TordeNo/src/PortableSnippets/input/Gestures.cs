/*
 * Collects touch-panel gestures each frame with their positions converted from screen to GUI
 * coordinates, and keeps the latest raw touch state. Update must run each frame before gestureList
 * or getTouchState are read. It empties gestureList, drains every pending gesture into it, then
 * snapshots TouchPanel.GetState. ClearGestures discards pending gestures without recording them.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Snippets {
    internal static class GestureManager {
        public static List<GestureSample> gestureList = new List<GestureSample>();
        private static TouchCollection currentTouchState;
        private static bool _hasTouchPanelBeenUsed = false;

        /// <summary>
        /// Added to the converted Y of both gesture positions.
        /// </summary>
        private static int extraYOffset;

        private static Vector2 screenDeltaToGame(Vector2 screenPos) {
            Vector2 origo = CoordConv.screenToGUI(Vector2.Zero);
            return (CoordConv.screenToGUI(screenPos) - origo);
        }

        public static bool hasTouchPanelBeenUsed() {
            return _hasTouchPanelBeenUsed;
        }

        public static void ClearGestures() {
            while (TouchPanel.IsGestureAvailable) {
                TouchPanel.ReadGesture();
            }
        }

        private static void receiveTouchPanelGestures() {
            while (TouchPanel.IsGestureAvailable) {
                GestureSample gesture = TouchPanel.ReadGesture();
                // Only Position and Position2 go through CoordConv.screenToGUI; Delta and Delta2
                // are copied unchanged.
                gesture = new GestureSample(gesture.GestureType, gesture.Timestamp, CoordConv.screenToGUI(new Vector2(gesture.Position.X, gesture.Position.Y)) + new Vector2(0f, (float)extraYOffset), CoordConv.screenToGUI(new Vector2(gesture.Position2.X, gesture.Position2.Y)) + new Vector2(0f, (float)extraYOffset), gesture.Delta, gesture.Delta2);

                gestureList.Add(gesture);

                // Never reset, so it records whether any gesture has ever been read.
                _hasTouchPanelBeenUsed = true;
            }
        }

        private static void updateForTouchControl() {
            receiveTouchPanelGestures();
            currentTouchState = TouchPanel.GetState();
        }

        public static void Update(TordeNoTime gt) {

            try {
                // Cleared first so the list holds only this frame's gestures; an exception while
                // reading is swallowed and leaves whatever was added before it.
                gestureList.Clear();
                updateForTouchControl();
            }
            catch {

            }
        }

        public static TouchCollection getTouchState() {
            return currentTouchState;
        }
    }
}
