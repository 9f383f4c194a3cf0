/*
 * Turns each frame's touch or gamepad input into player movement, turning, firing and object
 * interaction, and in rail mode moves the player along level paths instead of free walking.
 * playerControl is the per-frame entry point: it first applies the automatic steering used when
 * the player is dead or leaving the level, then picks rail mode, the gamepad path or free touch
 * control. Touches are kept in a four-slot TouchInfo pool keyed by finger id. Each new finger is
 * classified once by where it started, is then handled every frame it stays down, and its slot is
 * released in the first frame it is not reported. Turning from touch or stick is stored in
 * currentRotation and applied by handleRotation, while rail mode keeps currentPos and lastPos
 * (path, node and fraction along the node) and advances them by railSpeed.
 */
namespace TordeNo
{
    using snippets_PCL;
    using Snippets;
    using Microsoft.Xna.Framework.Input.Touch;

    internal static class Control
    {
        /// <summary>
        /// Automatic rail-mode sequence; checkNewNodeActions sets EnableSwitch on a WaitSwitch
        /// node, and while it is set updateRailMode runs the sequence instead of advancing along
        /// the path.
        /// </summary>
        private enum AutoControlMode
        {
            None,
            EnableSwitch,
        }

        /// <summary>
        /// totalMilis of the latest pick-up sweep, stamped at the end of processPickUpItems.
        /// </summary>
        public static int lastTimePicked;
        /// <summary>
        /// Signed rail speed factor: 0 stops, a positive value moves forward and a negative one
        /// backward. The walk buttons set it, stop nodes zero it, and it is saved in the tombstone.
        /// </summary>
        public static float railSpeed = 0f;
        /// <summary>
        /// Magnitude the walk buttons assign to railSpeed, positive for forward and negated for
        /// backward.
        /// </summary>
        private static float baseRailSpeedMult = 1f;
        private static AutoControlMode autoMode = AutoControlMode.None;
        /// <summary>
        /// Step counter of the switch sequence (0 to 4) and the seconds spent in its current timed
        /// step.
        /// </summary>
        private static int autoModeStep = 0;
        private static float autoModeTime = 0f;

        private const int TrackedTouches = 4;
        /// <summary>
        /// World units per second at full axis deflection, for both touch walking and the left
        /// stick.
        /// </summary>
        private static float playerMoveSpeed = 3;
        /// <summary>
        /// Fixed pool; a slot whose id is 0 is free, and there are never more than four tracked
        /// fingers at a time.
        /// </summary>
        private static TouchInfo[] touchInfo = new TouchInfo[TrackedTouches];
        /// <summary>
        /// Turn amount from this frame and from the previous one, averaged by handleRotation to
        /// smooth turning.
        /// </summary>
        private static float lastRotation = 0;
        private static float currentRotation = 0;

        /// <summary>
        /// Fills every pool slot up front, so lookups never meet a null slot and every slot starts
        /// free with id 0.
        /// </summary>
        static Control()
        {
            for (int i = 0; i < touchInfo.Length; i++)
            {
                touchInfo[i] = new TouchInfo();
            }
        }

        /// <summary>
        /// Finds the slot already tracking this finger id, or returns null for a finger seen for
        /// the first time.
        /// </summary>
        private static TouchInfo getTrackedTouchInfo(int id)
        {
            for (int i = 0; i < touchInfo.Length; i++)
            {
                if (touchInfo[i].id == id)
                {
                    return touchInfo[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first free slot. If all four are busy, it returns the slot with the oldest
        /// lastTimeTracked so that it can be reused. Example: times 500, 300, 700, 650 give slot 1.
        /// </summary>
        private static TouchInfo getFreeTouchInfo()
        {
            int min = 0;
            for (int i = 0; i < touchInfo.Length; i++)
            {
                // if id == 0 then is not in use
                if (touchInfo[i].id == 0)
                {
                    return touchInfo[i];
                }

                if (touchInfo[i].lastTimeTracked < touchInfo[min].lastTimeTracked)
                {
                    min = i;
                }
            }

            return touchInfo[min];
        }

        /// <summary>
        /// Asks WeaponManager which weapon icon lies under the touch's start point; a non-negative
        /// index is treated as a WeaponType and switched to at once.
        /// </summary>
        private static bool decideChangeWeapon(TouchInfo ti)
        {
            int pointWeaponIcon = WeaponManager.getPointedWeaponIcon(ti.initialPosition);
            if (pointWeaponIcon >= 0)
            {
                WeaponManager.startUsing((WeaponType)pointWeaponIcon);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Classifies a new touch once, from its start point in GUI coordinates; later movement
        /// never changes the type. Example with guiWidth 800 and no action available: (700,100) is
        /// Fire, (300,400) is Walk and (500,400) is Turn.
        /// </summary>
        private static void decideTouchType(ref TouchInfo ti)
        {
            Microsoft.Xna.Framework.Vector2 pos = ti.initialPosition;

            // While something in front can be used, the left strip at x under 200 and y between 80
            // and 240 becomes the action button, and the left fire button and weapon icons are not
            // checked.
            if (isTouchActionAvailable())
            {
                if ((pos.X < 200) && (pos.Y < 240) && (pos.Y > 80))
                {
                    ti.touchType = TouchType.Action;
                    return;
                }
            }
            else
            {
                // Left fire band spans y 148 to 228, or 68 to 148 when noAdvertsPurchased is set.
                int baseY = 148;
                if (g.cfg.noAdvertsPurchased == true)
                {
                    baseY -= 80;
                }

                if ((pos.X < 200) && (pos.Y < baseY+80)
                    && (pos.Y > baseY))
                {
                    ti.touchType = TouchType.Fire;
                    return;
                }

                // A touch that changed weapon becomes None, so it does nothing for the rest of its
                // life.
                if (decideChangeWeapon(ti))
                {
                    ti.touchType = TouchType.None;
                    return;
                }
            }

            // Right-edge fire strip, checked in both layouts before the half-screen split into
            // Walk and Turn.
            if ((pos.X > g.guiWidth - 200) && (pos.Y < 240) && (pos.Y > 80))
            {
                ti.touchType = TouchType.Fire;
            }
            else if (ti.initialPosition.X < g.guiWidth / 2)
            {
                ti.touchType = TouchType.Walk;
            }
            else
            {
                ti.touchType = TouchType.Turn;
            }
        }

        /// <summary>
        /// Maps the finger's offset from basePosition to an axis value in [-1,1], zeroes values
        /// within minValue of zero, and scales the result by the frame seconds and increaseAmount.
        /// Past 1.25 ranges, basePositionDelta tells the caller how far to drag the base so that it
        /// trails the finger by exactly 1.25 ranges.
        /// </summary>
        private static float handleAxis(float currentPosition, float basePosition, float pixelRange, float invPixelRange, float increaseAmount, float minValue, out float basePositionDelta)
        {
            basePositionDelta = 0.0f;
            float finalValue = (currentPosition - basePosition) * invPixelRange;

            if (finalValue > 1.0f)
            {
                // Example: range 64, base 100, finger at 200 gives 1.5625, which is clamped to 1.
                // The delta is 100 - 80 = 20, so the base moves to 120 and stays 80 px behind the
                // finger.
                if (finalValue > 1.25f)
                {
                    float delta = currentPosition - basePosition;
                    delta -= pixelRange * 1.25f;
                    basePositionDelta = delta;
                }
                finalValue = 1.0f;
            }

            if (finalValue < -1.0f)
            {
                if (finalValue < -1.25f)
                {
                    float delta = currentPosition - basePosition;
                    delta += pixelRange * 1.25f;
                    basePositionDelta = delta;
                }
                finalValue = -1.0f;
            }

            // Dead zone. With minValue 0.25 and a 64 px range, offsets under 16 px produce no
            // movement.
            if (finalValue > 0 && finalValue < minValue) finalValue = 0;
            if (finalValue < 0 && finalValue > -minValue) finalValue = 0;

            return g.tordeNoTime.secondsThisFrame * finalValue * increaseAmount;
        }

        /**
         * Returns a value (in range [0.5 , 1.25] ) telling how much less (or more) longer is required to 
         * complete a screen sweep or similar.
         * 
         * value to 0 is n-times slower
         * value to 1 is normal
         * value to 2 is n-times faster
         * value to 3 is n-times faster
         * value to 4 is n-times faster
         * */
        private static float sensitivityMultiplier(int value)
        {
            // A higher setting gives a smaller multiplier, which shrinks the walk pixel ranges and
            // enlarges the turn produced by the same drag.
            switch (value)
            {
                case 0: return 1.25f;
                case 1: return 1f;
                case 2: return 0.8f;
                case 3: return 0.666f;
                case 4: return 0.5f;
                default: return 1f;
            }
        }

        /// <summary>
        /// Drives walking from a single Walk finger: vertical drag moves along the facing direction
        /// and horizontal drag strafes. Example: sensitivity 2 (0.8) with densityMultiplier 1 gives
        /// ranges of 51 px vertical and 102 px horizontal after truncation.
        /// </summary>
        private static void handleTouchWalk(TouchInfo ti)
        {
            float xPixelRange = 1.0f * sensitivityMultiplier(g.cfg.movementSensitivity) * g.densityMultiplier;
            int yPixelRange = (int)(xPixelRange * 64.0f);
            int xPixelRange2 = (int)(xPixelRange * 128.0f);
            float yInvPixelRange = 1.0f / yPixelRange;
            float xInvPixelRange = 1.0f / xPixelRange2;

            float xMinValueIgnore = 0.25f;
            float yMinValueIgnore = 0.25f;

            float value, delta;
            value = handleAxis(ti.currentPosition.Y, ti.basePosition.Y, yPixelRange, yInvPixelRange, playerMoveSpeed, xMinValueIgnore, out delta);
            // Dragging upward gives a negative value, so subtracting it moves the player forward
            // along direction; dragging downward moves the player backward.
            g.player.position -= g.player.direction * value;
            // Lets the base follow a finger that has gone beyond 1.25 ranges, so reversing
            // direction takes effect without first travelling back the full overshoot.
            ti.basePosition.Y += delta;

            if (g.lockHorizontalMovement == false)
            {
                // Perpendicular to the facing direction, used for sideways movement; horizontal
                // drag is ignored while lockHorizontalMovement is set.
                Microsoft.Xna.Framework.Vector2 lateralVector = new Microsoft.Xna.Framework.Vector2(g.player.direction.Y, -g.player.direction.X);
                value = handleAxis(ti.currentPosition.X, ti.basePosition.X, xPixelRange2, xInvPixelRange, playerMoveSpeed, yMinValueIgnore, out delta);
                g.player.position -= lateralVector * value;
                ti.basePosition.X += delta;
            }
        }

        /// <summary>
        /// Reads only this frame's drag, because the base is reset to the current position at once.
        /// If two Turn fingers are down, the later one in the touch collection overwrites
        /// currentRotation. Example: a 20 px drag at sensitivity 1 and density 1 stores 20.
        /// </summary>
        private static void handleTouchTurn(TouchInfo ti)
        {
            float rotation = ti.currentPosition.X - ti.basePosition.X;
            float vshift = ti.currentPosition.Y - ti.basePosition.Y;
            ti.basePosition = ti.currentPosition;
            currentRotation = (rotation / sensitivityMultiplier(g.cfg.turnAroundSensitivity)) / g.densityMultiplier;

            if (g.cfg.allowUpDownTargetting == true)
            {
                vshift /= sensitivityMultiplier(g.cfg.turnAroundSensitivity);
                vshift /= g.densityMultiplier;
                // Each adjusted pixel of vertical drag tilts the camera by 0.002, and the tilt is
                // clamped to ±0.15.
                g.gameCamera.forwardInclination += vshift * 0.002f;
                if (g.gameCamera.forwardInclination < -0.15f) g.gameCamera.forwardInclination = -0.15f;
                if (g.gameCamera.forwardInclination > +0.15f) g.gameCamera.forwardInclination = +0.15f;
            }
        }

        /// <summary>
        /// Casts a ray along the facing direction against walls and objects. It acts only when a
        /// Cell is hit closer than about 0.63 units (squared distance under 0.4) and only on the
        /// touch's first frame, so holding the finger does not repeat the action.
        /// </summary>
        private static void handleTouchAction(TouchInfo ti)
        {
            object obj = null;
            Microsoft.Xna.Framework.Vector2 pos = RayCast.throwRay(g.player.position, g.player.direction, out obj, RayCastFlags.WallsOnly | RayCastFlags.ObjectsOnly, null, -1);

            if ((obj is Cell) && (pos - g.player.position).LengthSquared() < 0.4f)
            {
                if (ti.IsFirstTouch() == false)
                    return;
                processActionButton();
            }
        }

        /// <summary>
        /// Called on every frame the Fire finger is held.
        /// </summary>
        private static void handleTouchFire(TouchInfo ti)
        {
            WeaponManager.fireWeapon();
        }

        /// <summary>
        /// Probes the cell just ahead of the player, radii + 0.2 along the facing direction with
        /// coordinates truncated to ints. It reports false when actions are locked or there is no
        /// cell. It also reports false for a hidden wall or no wall, a cell with no related object,
        /// a locked FakeWall, or a SwitchObject already showing Switch0On. decideTouchType uses the
        /// result to pick the left-strip layout.
        /// </summary>
        public static bool isTouchActionAvailable()
        {
            if (g.lockActionButton == true)
                return false;

            Microsoft.Xna.Framework.Vector2 pos = g.player.position + g.player.direction * (g.player.radii + 0.2f);
            Cell cell = g.level.getCellAt((int)pos.X, (int)pos.Y);
            if (cell == null)
                return false;

            if (cell.wallAlpha <= 0)
                return false;

            // WallIndex == -1 means no wall so nothing to "interact" with it.
            if (cell.wallIndex == -1)
                return false;

            if (cell.relatedObject == null)
                return false;

            if (cell.relatedObject is FakeWall && (cell.relatedObject as FakeWall).isLockedType() == true)
                return false;

            if (cell.relatedObject is SwitchObject && cell.sticker == Sticker.Switch0On)
                return false;

            return true;
        }

        /// <summary>
        /// Per-frame dispatch for free mode; None and the rail button types do nothing here, and
        /// Turn is skipped while lockTurn is set.
        /// </summary>
        private static void handleTouch(TouchInfo ti)
        {
            switch (ti.touchType)
            {
                case TouchType.Walk: handleTouchWalk(ti); break;
                case TouchType.Turn: if (!g.lockTurn) handleTouchTurn(ti); break;
                case TouchType.Action: handleTouchAction(ti); break;
                case TouchType.Fire: handleTouchFire(ti); break;
            }
        }

        /// <summary>
        /// Eases a dead player's facing toward the killer by 10% of the remaining signed angle per
        /// frame (not per second). Example: 1 rad off turns by 0.1, leaving 0.9. It does nothing
        /// without a murderer or when the player killed themself.
        /// </summary>
        private static void deadPlayerAutoControl()
        {
            if (g.player.murderer == null) return;
            if ((object)g.player.murderer == (object)g.player) return;

            Microsoft.Xna.Framework.Vector2 vector = g.player.murderer.position - g.player.position;
            vector.Normalize();

            float diffAngle = GTools.getSignedAngleBetweenVector2AsRadians(vector, g.player.direction);
            g.player.direction = GTools.rotate2DAngle(g.player.direction, diffAngle * 0.1f);
        }

        /// <summary>
        /// Turns toward the exit object's facing, or +X when there is none, at 10% per frame. Only
        /// once the signed angle is at most 0.05 does it walk forward at 0.4 units per second,
        /// lower the camera at 0.2 per second and raise the inclination at 0.5 per second while it
        /// is under 0.3.
        /// </summary>
        private static void exitLevelAutoControl()
        {
            Microsoft.Xna.Framework.Vector2 dir = new Microsoft.Xna.Framework.Vector2(1, 0);
            if (g.partida.exitObject != null)
            {
                dir = GTools.getVectorFromDirection4W(g.partida.exitObject.direction);
            }

            float diffAngle = GTools.getSignedAngleBetweenVector2AsRadians(dir, g.player.direction);
            g.player.direction = GTools.rotate2DAngle(g.player.direction, diffAngle * 0.1f);

            if (diffAngle > 0.05f)
                return;

            if (g.gameCamera.forwardInclination < 0.3f)
            {
                g.gameCamera.forwardInclination += 0.5f * g.tordeNoTime.secondsThisFrame;
            }

            g.player.position += g.player.direction * 0.4f * g.tordeNoTime.secondsThisFrame;

            g.gameCamera.height -= 0.2f * g.tordeNoTime.secondsThisFrame;
        }

        /// <summary>
        /// Averages this frame's turn with the previous frame's, divides by 160 and rotates the
        /// facing about the Y axis in 3D. Example: current 20 and last 0 give 10, so the rotation
        /// angle is -10/160 = -0.0625 rad.
        /// </summary>
        private static void handleRotation()
        {
            const float mult = 160;

            float rotation = (currentRotation + lastRotation) / 2;
            lastRotation = currentRotation;
            Microsoft.Xna.Framework.Matrix rot = Microsoft.Xna.Framework.Matrix.CreateRotationY(-rotation / mult);
            g.player.direction = Microsoft.Xna.Framework.Vector3.Transform(g.player.direction.asVector3(), rot).asVector2();
        }

        /// <summary>
        /// Uses the same cell probe as isTouchActionAvailable. It needs actions unlocked, a living
        /// player and no in-game menu, then calls the related object's objectAction unless that
        /// object is a switch showing Switch0On.
        /// </summary>
        private static void processActionButton()
        {
            if (g.lockActionButton == true)
                return;

            if (g.player.hp <= 0)
                return;

            IngameMenuType currmenu = g.partida.ingameMenu;
            if (currmenu != IngameMenuType.None)
                return;

            Microsoft.Xna.Framework.Vector2 pos = g.player.position + g.player.direction * (g.player.radii + 0.2f);
            Cell cell = g.level.getCellAt((int)pos.X, (int)pos.Y);

            // Disable for currently closed switches
            if (cell.relatedObject != null)
            {
                if ((cell.relatedObject is SwitchObject) && (cell.sticker == Sticker.Switch0On))
                    return;

                cell.relatedObject.objectAction(cell);
            }
        }

        /// <summary>
        /// tvOS path. The left stick moves and strafes at playerMoveSpeed per second. Right stick X
        /// sets currentRotation to 8·x divided by the sensitivity multiplier: a full deflection at
        /// setting 1 gives 8, or 0.05 rad per frame once steady. Stick Y tilts the camera with the
        /// opposite sign to touch drag.
        /// </summary>
        private static void gamepadControl()
        {
            Microsoft.Xna.Framework.Vector2 pos = g.pad.getThumbsticks(Snippets.GamePads.PadThumbstick.Left);
            g.player.position += g.player.direction * pos.Y * g.tordeNoTime.secondsThisFrame * playerMoveSpeed;
            Microsoft.Xna.Framework.Vector2 lateralVector = new Microsoft.Xna.Framework.Vector2(g.player.direction.Y, -g.player.direction.X);
            g.player.position -= lateralVector * pos.X * g.tordeNoTime.secondsThisFrame * playerMoveSpeed;

            float rotMul = 8;
            float incMul = 8;

            Microsoft.Xna.Framework.Vector2 pos2 = g.pad.getThumbsticks(Snippets.GamePads.PadThumbstick.Right);
            currentRotation = (rotMul * pos2.X) / sensitivityMultiplier(g.cfg.turnAroundSensitivity);
            float vshift = pos2.Y;
            vshift /= sensitivityMultiplier(g.cfg.turnAroundSensitivity);
            vshift /= g.densityMultiplier;
            g.gameCamera.forwardInclination -= vshift * 0.002f * incMul;
            if (g.gameCamera.forwardInclination < -0.15f) g.gameCamera.forwardInclination = -0.15f;
            if (g.gameCamera.forwardInclination > +0.15f) g.gameCamera.forwardInclination = +0.15f;

            // buttonDown is checked each frame, so holding R1 fires and holding L1 repeats the
            // action on every frame.
            if (g.pad.buttonDown(Snippets.GamePads.PadKey.R1))
            {
                WeaponManager.fireWeapon();
            }

            if (g.pad.buttonDown(Snippets.GamePads.PadKey.L1))
            {
                processActionButton();
            }

            handleRotation();
        }

        /// <summary>
        /// Call once per frame. The dead and exiting automatic steering run before the lock checks,
        /// so they still work while controls are locked. The rail and gamepad branches come before
        /// the hp check, and rail mode makes its own check.
        /// </summary>
        public static void playerControl()
        {
            if (g.player.hp <= 0)
            {
                deadPlayerAutoControl();
            }

            if (g.partida.exitingLevel == true)
            {
                exitLevelAutoControl();
            }

            if (g.lockControls == true)
                return;

            if (g.partida.onlineGame == true && g.online.gameFinished == true)
                return;

            if (pcfg.railModeVersion == true)
            {
                playerControlRailMode();
                return;
            }

            if (pcfg.isTVOS == true)
            {
                gamepadControl();
                return;
            }

            if (g.player.hp <= 0)
                return;

            // Cleared so that no turn is applied this frame unless a Turn finger moves.
            currentRotation = 0;

            Microsoft.Xna.Framework.Input.Touch.TouchCollection tc = Snippets.GestureManager.getTouchState();
            for (int i = 0; i < tc.Count; i++)
            {
                TouchLocation trackedFinger = tc[i];

                // A finger not yet tracked takes a slot and records its id, its start and base
                // positions in GUI coordinates and its start time, and is classified once.
                TouchInfo ti = getTrackedTouchInfo(trackedFinger.Id);
                if (ti == null)
                {
                    ti = getFreeTouchInfo();
                    ti.id = trackedFinger.Id;
                    ti.initialPosition = GTools.screenToGui(trackedFinger.Position);
                    ti.initialTime = g.tordeNoTime.totalMilis;
                    ti.basePosition = GTools.screenToGui(trackedFinger.Position);
                    decideTouchType(ref ti);
                }

                // Stamping the current totalMilis marks the slot as seen this frame; the sweep
                // below relies on this stamp.
                ti.lastTimeTracked = g.tordeNoTime.totalMilis;
                ti.currentPosition = GTools.screenToGui(trackedFinger.Position);
                handleTouch(ti);
            }

            // Frees every slot not stamped this frame by zeroing its id, so a lifted finger
            // releases its slot and a later touch is classified afresh.
            for (int i = 0; i < touchInfo.Length; i++)
            {
                if (touchInfo[i].lastTimeTracked != g.tordeNoTime.totalMilis)
                {
                    touchInfo[i].id = 0;
                }
            }

            handleRotation();
        }

        #region touch disable

        static bool _disableTouchUntilFingersOut = false;
        static int _disableTouchTime;

        /// <summary>
        /// Records the time and sets a flag that isTouchDisabled keeps reporting until it sees the
        /// screen with no touches.
        /// </summary>
        public static void disableTouchUntilFingersOut()
        {
            _disableTouchTime = g.tordeNoTime.totalMilis;
            _disableTouchUntilFingersOut = true;
        }

        /// <summary>
        /// Clears the flag only when called while no finger is down, so the disable lasts until
        /// some call observes an empty touch state.
        /// </summary>
        public static bool isTouchDisabled()
        {
            if (_disableTouchUntilFingersOut && Snippets.GestureManager.getTouchState().Count == 0)
            {
                _disableTouchUntilFingersOut = false;
            }
            return _disableTouchUntilFingersOut;
        }

        #endregion

        #region RAIL SHOOTER

        /// <summary>
        /// Rail position as path, node index and fraction along that node. lastPos holds the
        /// position from before the latest advance, which restorePreviousRailShooterPosition
        /// returns to.
        /// </summary>
        static RailPosition currentPos;
        static RailPosition lastPos;

        /// <summary>
        /// Starts at node 0 of the first path with fraction 0; it needs pathList to contain at
        /// least one path.
        /// </summary>
        public static void initializeRailMode()
        {
            currentPos.path = g.level.pathList[0];
            currentPos.pathNode = 0;
            currentPos.nodePercentage = 0;
            lastPos = currentPos;
        }

        public static RailPosition getRailPosition()
        {
            return currentPos;
        }

        /// <summary>
        /// Writes the rail state into a nested KMLWriter and stores its bytes as the binary
        /// property "rsdata". The path is saved by name and resolved again on load, and lastPos is
        /// not saved.
        /// </summary>
        public static void saveTombstoneRailShooter(KMLWriter _kml)
        {
            KMLWriter kml = new KMLWriter();
            kml.writeProperty("cpnm", currentPos.path.name);
            kml.writeProperty("cp1", currentPos.pathNode);
            kml.writeProperty("cpnp", currentPos.nodePercentage);
            kml.writeProperty("rsp", railSpeed);
            kml.writeProperty("am", (int)autoMode);
            kml.writeProperty("ams", autoModeStep);
            kml.writeProperty("amt", autoModeTime);

            _kml.writeBinaryProperty("rsdata", kml.getMemoryStream().ToArray());
        }

        /// <summary>
        /// Reads the same keys as the save. Missing keys fall back to node -1 and auto mode -1, and
        /// an unknown path name leaves the path null.
        /// </summary>
        public static void loadTombstoneRailShooter(KMLReader kml)
        {
            byte[] data = kml.readBinaryData();
            KMLTree tree = KMLTree.createKMLTree(data);

            currentPos = new RailPosition();
            currentPos.pathNode = tree.getInt("cp1", -1);
            currentPos.nodePercentage = tree.getFloat("cpnp", 0f);
            string pathName = tree.getString("cpnm", null);
            currentPos.path = getPathByName(pathName);

            railSpeed = tree.getFloat("rsp", 0);
            autoMode = (AutoControlMode)tree.getInt("am", -1);
            autoModeStep = tree.getInt("ams", -1);
            autoModeTime = tree.getFloat("amt", 0);
        }

        /// <summary>
        /// Returns null once the node index has run past the end of the path.
        /// </summary>
        static RailNode getCurrentNode()
        {
            if (currentPos.path.nodeList.Length <= currentPos.pathNode)
                return null;
            return currentPos.path.nodeList[currentPos.pathNode];
        }

        /// <summary>
        /// Linear search by name; it returns the first match, or null.
        /// </summary>
        static RailPath getPathByName(string name)
        {
            for (int i = 0; i < g.level.pathList.Length; i++)
            {
                if (g.level.pathList[i].name == name)
                    return g.level.pathList[i];
            }
            return null;
        }

        /// <summary>
        /// Within a path, returns the following node. At the last node, a LinkToPath node names the
        /// target path in its text and yields that path's first node; any other case gives null.
        /// </summary>
        static RailNode getNextNode()
        {
            if (currentPos.path.nodeList.Length <= (currentPos.pathNode + 1))
            {
                RailNode cn = getCurrentNode();
                if (cn.stopOrGo == (int)StopOrGo.LinkToPath)
                {
                    RailPath rp = getPathByName(cn.text);
                    if (rp != null)
                    {
                        return rp.nodeList[0];
                    }
                }

                return null;
            }

            return currentPos.path.nodeList[currentPos.pathNode + 1];
        }

        /// <summary>
        /// Looks back only within the same path, so backward travel stops at node 0 and never
        /// crosses into another path.
        /// </summary>
        static RailNode getPreviousNode()
        {
            if (currentPos.pathNode <= 0)
                return null;

            return currentPos.path.nodeList[currentPos.pathNode - 1];
        }

        /// <summary>
        /// Returns to the position from before the latest advance and moves the player onto it.
        /// </summary>
        public static void restorePreviousRailShooterPosition()
        {
            currentPos = lastPos;
            Microsoft.Xna.Framework.Vector2 xyz;
            xyz = currentPos.path.computePosition(currentPos);
            g.player.position = xyz;
        }

        /// <summary>
        /// Counts exceptions caught in updateRailMode across all frames.
        /// </summary>
        static int totalErrors = 0;

        /// <summary>
        /// While an auto mode is active the rail does not advance. Otherwise it saves lastPos,
        /// advances, and places the player at the computed position. The first two exceptions are
        /// reported with the log text and swallowed; the third and every later one is rethrown.
        /// </summary>
        private static void updateRailMode()
        {
            try
            {
                if (autoMode != AutoControlMode.None)
                {
                    processAutoControlMode();
                    return;
                }

                lastPos = currentPos;

                RailNode cn = currentPos.path.nodeList[currentPos.pathNode];

                computeNextPosition();

                g.player.position = currentPos.path.computePosition(currentPos);
            }
            catch (System.Exception e)
            {
                totalErrors++;
                if (totalErrors > 2)
                {
                    g.log("rethrow");
                    throw;
                }

                string xyz = "here1\r\n";
                for (int i = 0; i < g.logText.Count; i++)
                {
                    xyz = xyz + g.logText[i] + "\r\n";
                }

                CrashReportHelper.reportUnhandledException(e, xyz, null);
            }
        }

        /// <summary>
        /// Progress per frame is 0.03·speed·railSpeed/length, scaled to the frame time relative to
        /// 1/60 s. Example: length 10, speed 1 and railSpeed 1 at 60 fps gives 0.003 per frame
        /// (about 5.6 s per node); at 30 fps it gives 0.006.
        /// </summary>
        private static void computeNextPosition()
        {
            if (railSpeed < 0)
            {
                computeNextPositionGoingBackwards();
                return;
            }

            RailNode cn = getCurrentNode();

            float dist = cn.length;
            float speed = cn.speed;

            float tinc = (0.03f) * speed * railSpeed / dist;

            tinc *= g.tordeNoTime.secondsThisFrame / 0.016666668f;

            currentPos.nodePercentage += tinc;
            if (currentPos.nodePercentage >= 1)
            {
                g.log($"mv1 {currentPos.path == null}");
                moveToNextNodeIfPossible();
                g.log($"mv2 {currentPos.path == null}");
            }
        }

        /// <summary>
        /// railSpeed is negative here, so the fraction shrinks. Below 0 it moves to the end of the
        /// previous node, and at the path's first node it clamps to 0 and sets railSpeed to 0.
        /// </summary>
        private static void computeNextPositionGoingBackwards()
        {
            RailNode cn = getCurrentNode();

            float dist = cn.length;
            float speed = cn.speed;

            float tinc = (0.03f) * speed * railSpeed / dist;

            tinc *= g.tordeNoTime.secondsThisFrame / 0.016666668f;

            currentPos.nodePercentage += tinc;
            if (currentPos.nodePercentage < 0)
            {
                if (!moveToPreviousNodeIfPossible())
                {
                    currentPos.nodePercentage = 0;
                    railSpeed = 0;
                }
            }
        }

        /// <summary>
        /// True everywhere except the very start of a path.
        /// </summary>
        public static bool canMoveBackwards()
        {
            if (currentPos.nodePercentage > 0)
                return true;

            if (currentPos.pathNode > 0)
                return true;

            return false;
        }

        /// <summary>
        /// On the last node, a resolvable LinkToPath switches to the target path at node 0 and
        /// applies that node's actions. Otherwise the fraction stays pinned at 1 and this method
        /// runs again every frame. Elsewhere it applies the next node's actions and steps onto it
        /// with fraction 0, dropping any overshoot past 1.
        /// </summary>
        private static void moveToNextNodeIfPossible()
        {
            if (currentPos.pathNode >= (currentPos.path.nodeList.Length - 1))
            {
                RailNode cn = getCurrentNode();
                g.log("xyz32 " + cn.stopOrGo);
                if (cn.stopOrGo == (int)StopOrGo.LinkToPath)
                {
                    g.log("Aqui1");
                    RailNode nextNode = getNextNode();
                    if (nextNode != null)
                    {
                        g.log("Aqui2");
                        currentPos.path = nextNode.owner;
                        currentPos.pathNode = 0;
                        currentPos.nodePercentage = 0;
                        checkNewNodeActions(nextNode);
                        return;
                    }
                }

                g.log("Aqui3");

                currentPos.nodePercentage = 1;
                return;
            }

            RailNode cn2 = getCurrentNode();

            checkNewNodeActions(getNextNode());

            currentPos.nodePercentage = 0;
            currentPos.pathNode++;
        }

        /// <summary>
        /// Stop and StopAlwaysNoContinueIfEnemies always stop, and StopIfEnemies stops only when
        /// enemies are nearby. WaitSwitch starts the switch sequence at step 0; resuming after a
        /// stop needs walkBtnPressed.
        /// </summary>
        private static void checkNewNodeActions(RailNode newNode)
        {
            if (newNode.stopOrGo == (int)StopOrGo.Stop)
            {
                railSpeed = 0;
            }

            if (newNode.stopOrGo == (int)StopOrGo.StopIfEnemies)
            {
                if (g.game.thereAreEnemiesNearby())
                {
                    railSpeed = 0;
                }
            }

            if (newNode.stopOrGo == (int)StopOrGo.StopAlwaysNoContinueIfEnemies)
            {
                railSpeed = 0;
            }

            if (newNode.stopOrGo == (int)StopOrGo.WaitSwitch)
            {
                autoMode = AutoControlMode.EnableSwitch;
                autoModeStep = 0;
                autoModeTime = 0;
            }
        }

        private static bool moveToPreviousNodeIfPossible()
        {
            if (getPreviousNode() == null)
                return false;

            currentPos.nodePercentage = 1;
            currentPos.pathNode--;
            return true;
        }

        /// <summary>
        /// Dispatches the active auto mode; EnableSwitch is the only one handled.
        /// </summary>
        private static void processAutoControlMode()
        {
            switch (autoMode)
            {
                case AutoControlMode.EnableSwitch: processAutoControlMode_Switch(); break;
            }
        }

        /// <summary>
        /// Step 0 turns toward the direction from the previous node to the current one at 10% per
        /// frame until within 0.03 rad (skipped when there is no previous node). Step 1 waits 0.75
        /// s, step 2 presses the action once, step 3 waits 0.75 s, and step 4 ends the mode. Steps
        /// checked in order can chain within one frame.
        /// </summary>
        private static void processAutoControlMode_Switch()
        {
            if (autoModeStep == 0 && getPreviousNode() == null)
                autoModeStep = 1;

            if (autoModeStep == 0)
            {
                RailNode prevNode = getPreviousNode();

                Microsoft.Xna.Framework.Vector2 vector = getCurrentNode().pos - prevNode.pos;

                float diffAngle = GTools.getSignedAngleBetweenVector2AsRadians(vector, g.player.direction);
                g.player.direction = GTools.rotate2DAngle(g.player.direction, diffAngle * 0.1f);

                if (System.Math.Abs(diffAngle) < 0.03f)
                {
                    autoModeStep = 1;
                    autoModeTime = 0;
                }
            }

            if (autoModeStep == 1 || autoModeStep == 3)
            {
                autoModeTime += g.tordeNoTime.secondsThisFrame;
                if (autoModeTime > 0.75f)
                {
                    autoModeStep++;
                    autoModeTime = 0;
                }
            }

            if (autoModeStep == 2)
            {
                processActionButton();
                autoModeStep++;
            }

            if (autoModeStep == 4)
            {
                autoMode = AutoControlMode.None;
            }
        }

        #endregion

        /// <summary>
        /// Returns false beyond maxDistance or when a walls-only ray from the player (excluding the
        /// player itself) hits anything. For targets farther than 0.5 the ray stops 0.1 short of
        /// the target.
        /// </summary>
        public static bool checkPlayerToPositionVisibility(Microsoft.Xna.Framework.Vector2 position, float maxDistance)
        {
            object obj;
            Microsoft.Xna.Framework.Vector2 vector = position - g.player.position;

            float distance = vector.Length();
            if (distance > maxDistance)
                return false;

            if (distance > 0.5f)
                distance -= 0.1f;
            vector.Normalize();

            RayCast.throwRay(g.player.position, vector, out obj, RayCastFlags.WallsOnly, g.player, distance);

            if (obj != null)
                return false;

            return true;
        }

        /// <summary>
        /// Picks up every visible IPickable that is not already disappearing (disappearTime -1), is
        /// within 6 units with a clear line of sight and lies within 38 degrees of the facing
        /// direction. pick is always called first, and an AmmoPlusObject is set to disappear even
        /// when pick returns false.
        /// </summary>
        private static void processPickUpItems()
        {
            for (int i = 0; i < g.level.objectList.Length; i++)
            {
                GameObject obj = g.level.objectList[i];
                if ((obj is IPickable) && obj.visible == true && obj.disappearTime == -1.0f)
                {
                    if (checkPlayerToPositionVisibility(obj.position, 6) == true)
                    {
                        Microsoft.Xna.Framework.Vector2 dir = obj.position - g.player.position;

                        if (System.Math.Abs(GTools.getSignedAngleBetweenVector2AsDegrees(g.player.direction, dir)) > 38)
                            continue;


                        if ((obj as IPickable).pick(g.player) || (obj is AmmoPlusObject))
                        {
                            obj.disappearTime = 0.16f;
                        }
                    }
                }
            }

            lastTimePicked = g.tordeNoTime.totalMilis;
        }

        /// <summary>
        /// Toggles between stopped and forward base speed, so pressing it while moving backward
        /// stops. At fraction 0 on either enemy-dependent stop node the press is refused while
        /// enemies are nearby.
        /// </summary>
        private static void walkBtnPressed()
        {
            RailNode cn = getCurrentNode();
            if (currentPos.nodePercentage == 0)
            {
                if (cn.stopOrGo == (int)StopOrGo.StopIfEnemies || cn.stopOrGo == (int)StopOrGo.StopAlwaysNoContinueIfEnemies)
                {
                    if (g.game.thereAreEnemiesNearby())
                    {
                        return;
                    }
                }
            }

            if (railSpeed != 0)
            {
                railSpeed = 0;
            }
            else
            {
                railSpeed = baseRailSpeedMult;
            }
        }

        private static void walkBackBtnPressed()
        {
            // Always sets backward motion; computeNextPositionGoingBackwards stops it at the start
            // of the path.
            railSpeed = -baseRailSpeedMult;
        }

        private static void pickItemsBtnPressed()
        {
            processPickUpItems();
        }


        /// <summary>
        /// Rail-mode button hit areas in GUI coordinates. This class only reads them, and until
        /// they are assigned they are empty rectangles that contain no point.
        /// </summary>
        public static Microsoft.Xna.Framework.Rectangle rs_WalkRect;
        public static Microsoft.Xna.Framework.Rectangle rs_WalkBackRect;
        public static Microsoft.Xna.Framework.Rectangle rs_PickItems;
        public static Microsoft.Xna.Framework.Rectangle rs_Fire;
        public static Microsoft.Xna.Framework.Rectangle rs_Action;

        /// <summary>
        /// Classifies a rail-mode touch by its truncated start point, in priority order: action
        /// (when available), walk, walk back, pick items, fire rectangle, the bottom-left fire zone
        /// (x 0 to 199, y over 350) and weapon icons. Anything left becomes None on the left half
        /// and Turn on the right half.
        /// </summary>
        private static void decideTouchTypeRailShooter(ref TouchInfo ti)
        {
            Microsoft.Xna.Framework.Vector2 pos = ti.initialPosition;
            Microsoft.Xna.Framework.Point pt = new Microsoft.Xna.Framework.Point((int)pos.X, (int)pos.Y);

            if (isTouchActionAvailable() && rs_Action.Contains(pt))
            {
                ti.touchType = TouchType.Action;
                return;
            }

            if (rs_WalkRect.Contains(pt))
            {
                ti.touchType = TouchType.WalkBtn;
                return;
            }

            if (rs_WalkBackRect.Contains(pt))
            {
                ti.touchType = TouchType.WalkBackBtn;
                return;
            }

            if (rs_PickItems.Contains(pt))
            {
                ti.touchType = TouchType.PickItemsBtn;
                return;
            }

            if (rs_Fire.Contains(pt))
            {
                ti.touchType = TouchType.Fire;
                return;
            }

            if (ti.initialPosition.X >= 0 && ti.initialPosition.X < 200
                && ti.initialPosition.Y > 350)
            {
                ti.touchType = TouchType.Fire;
                return;
            }

            if (decideChangeWeapon(ti))
            {
                ti.touchType = TouchType.None;
                return;
            }

            if (ti.initialPosition.X < g.guiWidth / 2)
            {
                ti.touchType = TouchType.None;
            }
            else
            {
                ti.touchType = TouchType.Turn;
            }
        }

        /// <summary>
        /// Buttons and the action run only on a touch's first frame, while Turn and Fire run on
        /// every frame the finger is held. Rail mode has no drag-walking.
        /// </summary>
        private static void handleTouchRailShooter(TouchInfo ti)
        {
            if (ti.IsFirstTouch())
            {
                switch (ti.touchType)
                {
                    case TouchType.WalkBtn: walkBtnPressed(); break;
                    case TouchType.WalkBackBtn: walkBackBtnPressed(); break;
                    case TouchType.PickItemsBtn: pickItemsBtnPressed(); break;
                    case TouchType.Action: handleTouchAction(ti); break;
                }
            }

            switch (ti.touchType)
            {
                case TouchType.Turn: handleTouchTurn(ti); break;
                case TouchType.Fire: handleTouchFire(ti); break;
            }
        }

        /// <summary>
        /// Uses the same slot tracking and release sweep as the free touch path, but with rail-mode
        /// classification and handling.
        /// </summary>
        private static void playerControlRailTouchMode()
        {
            currentRotation = 0;

            Microsoft.Xna.Framework.Input.Touch.TouchCollection tc = Snippets.GestureManager.getTouchState();
            for (int i = 0; i < tc.Count; i++)
            {
                TouchLocation trackedFinger = tc[i];

                TouchInfo ti = getTrackedTouchInfo(trackedFinger.Id);
                if (ti == null)
                {
                    ti = getFreeTouchInfo();
                    ti.id = trackedFinger.Id;
                    ti.initialPosition = GTools.screenToGui(trackedFinger.Position);
                    ti.initialTime = g.tordeNoTime.totalMilis;
                    ti.basePosition = GTools.screenToGui(trackedFinger.Position);
                    decideTouchTypeRailShooter(ref ti);
                }

                ti.lastTimeTracked = g.tordeNoTime.totalMilis;
                ti.currentPosition = GTools.screenToGui(trackedFinger.Position);
                handleTouchRailShooter(ti);
            }

            for (int i = 0; i < touchInfo.Length; i++)
            {
                if (touchInfo[i].lastTimeTracked != g.tordeNoTime.totalMilis)
                {
                    touchInfo[i].id = 0;
                }
            }

            handleRotation();
        }

        /// <summary>
        /// A dead player gets neither input nor rail movement. Input is read before the rail
        /// advances, so a button press changes railSpeed in the same frame.
        /// </summary>
        private static void playerControlRailMode()
        {
            if (g.player.hp <= 0)
                return;

            playerControlRailTouchMode();

            updateRailMode();
        }
    }
}
