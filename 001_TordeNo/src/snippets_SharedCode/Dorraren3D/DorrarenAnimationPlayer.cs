/*
 * Plays one animation of a model. update advances the clock and either wraps or clamps it. render
 * lazily interpolates every bone at the current time, chains the local transforms down the node
 * hierarchy into world matrices, and hands them to the model for drawing. Each bone's
 * interpolation state lives in a BoneStatus, one per model node, which keeps a keyframe cursor so
 * forward playback scans only a few keyframes per frame. Setting an animation resets the clock,
 * loop flag, loop count and every bone cursor.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Snippets
{
	public class DorrarenAnimationPlayer
	{
		DorrarenModel model;
		DorrarenAnimation anim;

		float currentTime;
		float previousTime;
		bool loopAnimation;

		/// <summary>
		/// The clock value that bone poses were last computed for; render recomputes only when it
		/// differs from currentTime. It starts at -1, so a first render at any non-negative time
		/// computes poses.
		/// </summary>
		private float currentCalculatedBoneTime;
		/// <summary>
		/// Counts the loop wraps done by update since the animation was last set.
		/// </summary>
		private int numLoops;

		// Tracking bones in animation system
		BoneStatus[] boneStatus;
		/// <summary>
		/// World matrices indexed by node ID. computeWorldTransformsWithCurrentBones fills them,
		/// and getWorldTransforms returns this same array.
		/// </summary>
		Matrix[] worldTransforms;

		private string animationName;
		private int animationID;
		/// <summary>
		/// Forces the next render to recompute poses even when the clock equals the cached time,
		/// because a copied time can match while the animation differs.
		/// </summary>
		private bool copiedParameters;

		/// <summary>
		/// Compares against the ID stored when an animation was last set, which is kept separately
		/// from anim.
		/// </summary>
		public bool isType(int type)
		{
			return animationID == type;
		}

		public bool isValidAnimation()
		{
			return anim != null;
		}

		/// <summary>
		/// Initializes new AnimationPlayer object.
		/// Sets time to zero.
		/// </summary>
		/// <param name="parentModel">Animation player to operate on.</param>
		public DorrarenAnimationPlayer(DorrarenModel parentModel)
		{
			model = parentModel;
			boneStatus = new BoneStatus[parentModel.getNodeList().Length];
			for (int i = 0; i < boneStatus.Length; i++) {
				boneStatus[i] = new BoneStatus();
				boneStatus[i].name = parentModel.getNodeList()[i].name;
			}
			worldTransforms = new Matrix[parentModel.getNodeList().Length];
			currentCalculatedBoneTime = -1f;
			// Starts on the model's first raw animation. If that is null, anim stays null and
			// isValidAnimation reports false.
			setAnimation(model.getAnimationByRawIndex(0), false);
		}

		/// <summary>
		/// Reports whether time lies in the span (previousTime, currentTime] covered by the last
		/// update. When the clock went backward on a looping animation, it is treated as a wrap:
		/// the current time, and any query at or before it, are shifted by one animation length.
		/// Example with start 0, end 2, previous 1.8 and current 0.3: now becomes 2.3, query 0.1
		/// becomes 2.1, query 1.9 is unchanged, and both fall inside (1.8, 2.3].
		/// </summary>
		public bool timePassedThisFrame(float time)
		{
			if (currentTime < previousTime) {
				// Without looping, a backward jump never reports a crossing.
				if (!loopAnimation) return false;
				float publ_prevTime = previousTime;
				float publ_nowTime = currentTime + (anim.endTime - anim.startTime);
				if (time <= currentTime) {
					time += (anim.endTime - anim.startTime);
				}
				if (publ_prevTime < time && publ_nowTime >= time) return true;
				return false;
			}
			if (previousTime < time && currentTime >= time) return true;
			return false;
		}

		/// <summary>
		/// Gets AnimationPlayer's model.
		/// </summary>
		/// <returns>The model.</returns>
		public DorrarenModel getModel() { return model; }

		public int getNumLoops() { return numLoops; }

		/// <summary>
		/// Sets current animation.
		/// </summary>
		/// <param name="_anim">Animation.</param>
		/// <param name="dontSetIfSameAnimation">If set to <c>true</c> don't set if same animation.</param>
		public DorrarenAnimationPlayer setAnimation(DorrarenAnimation _anim, bool dontSetIfSameAnimation = false)
		{
			if (_anim == null) return this;
			if (dontSetIfSameAnimation && getCurrentAnimationID() == _anim.animID) return this;
			anim = _anim;
			previousTime = anim.startTime;
			currentTime = anim.startTime;
			loopAnimation = _anim.defaultLooped;
			animationName = anim.name;
			animationID = anim.animID;
			numLoops = 0;
			resetBones();
			return this;
		}

		public DorrarenAnimationPlayer setAnimation(string nameInsideModel)
		{
			var x = model.getAnimationByName(nameInsideModel);
			return setAnimation(x, false);
		}

		/// <summary>
		/// The skip check compares the index with the current animation's animID before the model
		/// looks the animation up by mapping index.
		/// </summary>
		public DorrarenAnimationPlayer setAnimation(int index, bool dontSetIfSameAnimation = false)
		{
			if (dontSetIfSameAnimation && getCurrentAnimationID() == index) return this;
			var inx = model.getAnimationByMappingIndex(index);
			return setAnimation(inx, false);
		}

		/// <summary>
		/// Switches to the other player's animation ID and time. The animation is reset even if it
		/// is already set, and the flag makes the next render recompute poses.
		/// </summary>
		public DorrarenAnimationPlayer copyParametersFrom(DorrarenAnimationPlayer other)
		{
			copiedParameters = true;
			setAnimation(other.getCurrentAnimationID());
			setTime(other.getTime());
			return this;
		}
		public DorrarenAnimationPlayer setLoop(bool _loop)
		{
			loopAnimation = _loop;
			return this;
		}

		public string getCurrentAnimationName()
		{
			if (anim == null) return "";
			return anim.name;
		}

		public int getCurrentAnimationID()
		{
			if (anim == null) return -1;
			return anim.animID;
		}

		/// <summary>
		/// True only for a non-looping animation whose clock has reached its end. update clamps the
		/// clock to endTime, so this stays true until the animation or the time changes.
		/// </summary>
		public bool endedAnimation()
		{
			if (loopAnimation) return false;
			if (currentTime >= anim.endTime) return true;
			return false;
		}
		public float getTime()
		{
			return currentTime;
		}

		/// <summary>
		/// Moves only the clock, with no wrapping or clamping. Poses follow at the next render,
		/// because the cached bone time no longer matches.
		/// </summary>
		public void setTime(float time)
		{
			currentTime = time;
		}

		public void setTimeToAnimationEnd()
		{
			if (anim != null) currentTime = anim.endTime;
		}

		/// <summary>
		/// Points each bone at the channel with the same index in the current animation. anim must
		/// be set, and channelList needs at least one slot per node.
		/// </summary>
		private void resetBones()
		{
			int i;
			var nodes = model.getNodeList();
			for (i = 0; i < boneStatus.Length; i++) {
				boneStatus[i].currentKeyframe = 0;
				var channel = anim.channelList[i];
				boneStatus[i].reset(channel, nodes[i]);
			}
		}

		private void recalculateBones()
		{
			for (int i = 0; i < boneStatus.Length; i++) {
				boneStatus[i].setTime(currentTime);
			}
			currentCalculatedBoneTime = currentTime;
		}

		/// <summary>
		/// Updates the animation internal time.
		/// Does boundary cehcking to ensure animation is
		/// running in normal boundary case.
		/// </summary>
		/// <param name="secondsThisFrame">Seconds length of current frame.</param>
		public void update(float secondsThisFrame)
		{
			if (anim == null) return;
			previousTime = currentTime;
			currentTime += (float)secondsThisFrame * anim.defaultSpeed;
			if (currentTime >= anim.endTime) {
				if (loopAnimation) {
					currentTime -= (anim.endTime - anim.startTime);
					numLoops++;
				}
				else {
					currentTime = anim.endTime;
				}
			}
		}

		/// <summary>
		/// Computes the world model transforms of all the nodes for this frame.
		/// </summary>
		private void computeWorldTransformsWithCurrentBones()
		{
			int i, num;
			var nodes = model.getNodeList();
			num = nodes.Count();
			for (i = 0; i < num; i++) {
				if (nodes[i].parent == null) {
					boneStatus[i].getTransform(out worldTransforms[i]);
					continue;
				}
				var parentID = nodes[i].parent.ID;
				boneStatus[i].getTransform(out worldTransforms[i]);
				worldTransforms[i] = worldTransforms[i] * worldTransforms[parentID];
			}
		}

		public Matrix[] getWorldTransforms()
		{
			return worldTransforms;
		}

		/// <summary>
		/// Renders the current animation using given matrices, at the current time.
		/// </summary>
		/// <param name="gd">Graphics device.</param>
		/// <param name="projection">Projection matrix.</param>
		/// <param name="view">View matrix.</param>
		public void render(GraphicsDevice gd, Matrix projection, Matrix view, Matrix world, DorrarenModel.ShaderSetupCallback shaderSetupCallback = null)
		{
			render(gd, ref projection, ref view, world, shaderSetupCallback);
		}

		/// <summary>
		/// Renders the current animation using given matrices, at the current time.
		/// </summary>
		/// <param name="gd">Graphics device.</param>
		/// <param name="projection">Projection matrix.</param>
		/// <param name="view">View matrix.</param>
		public void render(GraphicsDevice gd, ref Matrix projection, ref Matrix view, Matrix world, DorrarenModel.ShaderSetupCallback shaderSetupCallback = null)
		{
			// Recomputes poses and world matrices only when the clock moved since the last
			// computation or parameters were copied; otherwise the cached world matrices are
			// reused.
			if (currentCalculatedBoneTime != currentTime || copiedParameters) {
				recalculateBones();
				copiedParameters = false;
				computeWorldTransformsWithCurrentBones();
			}
			model.renderWithWorldTransforms(gd, worldTransforms, ref projection, ref view, ref world, shaderSetupCallback);
		}

	}

	/// <summary>
	/// Class that keeps track of status of
	/// a bone in animation system: current
	/// translation, rotation and scale, based
	/// on working channel and time.
	/// </summary>
	class BoneStatus
	{
		// Just for debug
		public string name;

		public Vector3 scale;
		public Quaternion rotation;
		public Vector3 translation;

		public DorrarenAnimationChannel currentChannel;
		public int currentKeyframe;
		/// <summary>
		/// Keyframe cursor pair. nextKeyframe stays at currentKeyframe + 1 once reset with
		/// keyframes, and both are -1 for a bone without keyframes.
		/// </summary>
		public int nextKeyframe;

		/// <summary>
		/// Multiplies scale, then rotation, then translation. With XNA's row-vector matrices, this
		/// product applies scale first.
		/// </summary>
		public void getTransform(out Matrix mat)
		{
			Matrix mat1, mat2, mat3;
			Matrix.CreateScale(ref scale, out mat1);
			Matrix.CreateFromQuaternion(ref rotation, out mat2);
			Matrix.CreateTranslation(ref translation, out mat3);
			mat = (mat1 * mat2 * mat3);
		}

		/// <summary>
		/// Without a channel or keyframes, the bone ends with identity scale, rotation and
		/// translation and with both cursors at -1. Otherwise it starts on the first keyframe.
		/// </summary>
		public void reset(DorrarenAnimationChannel channel, DorrarenNode node)
		{
			currentChannel = channel;
			if (channel == null || channel.keyframes.Length == 0) {
				currentKeyframe = -1;
				nextKeyframe = -1;
				scale = node.keyframe.scale;
				rotation = node.keyframe.rotation;
				translation = node.keyframe.translation;
				scale = Vector3.One;
				rotation = Quaternion.Identity;
				translation = Vector3.Zero;
				return;
			}
			currentKeyframe = 0;
			nextKeyframe = 1;
			scale = channel.keyframes[0].scale;
			rotation = channel.keyframes[0].rotation;
			translation = channel.keyframes[0].translation;
		}

		private void setKeyframe(DorrarenKeyframe kf)
		{
			scale = kf.scale;
			rotation = kf.rotation;
			translation = kf.translation;
		}

		/// <summary>
		/// Sets the time for current bone in animation system. Updates
		/// transform matrix if necessary.
		/// </summary>
		/// <param name="time">Time in seconds.</param>
		public void setTime(float time)
		{
			if (currentChannel == null) return;
			if (currentChannel.keyframes.Length == 0) return;
			if (time <= currentChannel.keyframes[0].time) {
				setKeyframe(currentChannel.keyframes[0]);
				return;
			}
			if (time >= currentChannel.keyframes[currentChannel.keyframes.Length - 1].time) {
				setKeyframe(currentChannel.keyframes[currentChannel.keyframes.Length - 1]);
				return;
			}
			if (time < currentChannel.keyframes[currentKeyframe].time) {
				currentKeyframe = 0;
				nextKeyframe = 1;
			}
			while (time > currentChannel.keyframes[nextKeyframe].time) {
				currentKeyframe++;
				nextKeyframe++;
			}
			if (time == currentChannel.keyframes[currentKeyframe].time) {
				setKeyframe(currentChannel.keyframes[currentKeyframe]);
				return;
			}
			var kfc = currentChannel.keyframes[currentKeyframe];
			var kfn = currentChannel.keyframes[nextKeyframe];
			// Fraction between the two keyframes; for example, keys at 1 and 2 with time 1.5 give
			// 0.5. The denominator is positive because time lies after the current keyframe and no
			// later than the next. Scale and translation interpolate linearly, and rotation
			// spherically.
			float amt = (float)(time - kfc.time) / (kfn.time - kfc.time);
			scale = Vector3.Lerp(kfc.scale, kfn.scale, amt);
			rotation = Quaternion.Slerp(kfc.rotation, kfn.rotation, amt);
			translation = Vector3.Lerp(kfc.translation, kfn.translation, amt);
		}
	}
}
