/*
 * Builds animation data from a parsed KML tree. Each animation holds one channel slot per model
 * node, and each channel's keyframes are decoded from a packed float byte array. A static registry
 * maps animation names to consecutive integer IDs, each with a loop flag. initialize must run
 * before any insert, and IDs must then arrive as 0, 1, 2 and so on.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Snippets
{
	/// <summary>
	/// Pairs one model node with its keyframes. BoneStatus.setTime walks these keyframes assuming
	/// their times are ascending.
	/// </summary>
	internal class DorrarenAnimationChannel
	{
		public DorrarenNode node;
		public DorrarenKeyframe[] keyframes;
	}

	public class DorrarenAnimation
	{
		public DorrarenModel parentModel;
		public int animID;
		public string name;
		public float startTime;
		public float endTime;
		/// <summary>
		/// Multiplies frame seconds in DorrarenAnimationPlayer.update, so 1 plays at real time.
		/// </summary>
		public float defaultSpeed = 1f;
		/// <summary>
		/// Copied into the player's loop flag whenever this animation is set.
		/// </summary>
		public bool defaultLooped;
		/// <summary>
		/// Indexed by node ID with one slot per model node. Slots for nodes that have no channel in
		/// the data stay null, and the player then leaves those bones at identity.
		/// </summary>
		internal DorrarenAnimationChannel[] channelList;

		/// <summary>
		/// Convert byte array to keyframe array.
		/// </summary>
		/// <param name="data">Byte array.</param>
		/// <returns>Array of keyframes.</returns>
		private static DorrarenKeyframe[] bytesToKeyframeArray(byte[] data)
		{
			// Each keyframe is 11 floats: time, scale XYZ, rotation XYZW and translation XYZ.
			int b, NUMBER = 11;
			// The check is against multiples of 11 bytes, while the count below divides by 44
			// bytes (11 floats of 4 bytes). For example, 88 bytes pass the check and yield 2
			// keyframes.
			if (data.Length % NUMBER != 0) throw new Exception("Keyframe data error%");
			int numKeyframes = data.Length / (NUMBER * 4);
			var floatData = new float[data.Length / 4];
			// Reinterprets the raw bytes as floats in the machine's byte order, with no per-value
			// conversion.
			Buffer.BlockCopy(data, 0, floatData, 0, data.Length);
			DorrarenKeyframe[] answ = new DorrarenKeyframe[numKeyframes];
			for (b = 0; b < numKeyframes; b++) {
				answ[b] = new DorrarenKeyframe();
				answ[b].time = floatData[b * NUMBER + 0];
				answ[b].scale.X = floatData[b * NUMBER + 1];
				answ[b].scale.Y = floatData[b * NUMBER + 2];
				answ[b].scale.Z = floatData[b * NUMBER + 3];
				answ[b].rotation.X = floatData[b * NUMBER + 4];
				answ[b].rotation.Y = floatData[b * NUMBER + 5];
				answ[b].rotation.Z = floatData[b * NUMBER + 6];
				answ[b].rotation.W = floatData[b * NUMBER + 7];
				answ[b].translation.X = floatData[b * NUMBER + 8];
				answ[b].translation.Y = floatData[b * NUMBER + 9];
				answ[b].translation.Z = floatData[b * NUMBER + 10];
			}
			return answ;
		}

		/// <summary>
		/// Reads name, start (default 0), end (default 1) and one keyframe array per channel child,
		/// whose id selects the node slot. A missing id throws, an id outside the node range throws
		/// on the array index, and a repeated id replaces the earlier channel.
		/// </summary>
		public static DorrarenAnimation createFromKMLTree(KMLTree inAnim, DorrarenModel _parentModel)
		{
			DorrarenAnimation answ = new DorrarenAnimation();
			// Starts at -1. The player's same-animation checks compare this field, and -1 is also
			// what the player reports when it has no animation.
			answ.animID = -1;
			answ.parentModel = _parentModel;
			answ.name = inAnim.getString("name", "");
			answ.startTime = inAnim.getFloat("start", 0);
			answ.endTime = inAnim.getFloat("end", 1);
			DorrarenNode[] nodeList = _parentModel.getNodeList();
			answ.channelList = new DorrarenAnimationChannel[nodeList.Length];
			foreach (var channel in inAnim.findAll("channel")) {
				int id = channel.getInt("id", -1);
				if (id == -1) throw new Exception("Animation data error");
				var keyframeData = channel.getBytes("kd");
				answ.channelList[id] = new DorrarenAnimationChannel();
				answ.channelList[id].node = nodeList[id];
				answ.channelList[id].keyframes = bytesToKeyframeArray(keyframeData);
			}
			return answ;
		}

	}

	public class AnimNameToInt
	{

		public string animationName;

		public int animationID;

		public bool isLooped;

	}

	/// <summary>
	/// To keep track of animation indices in the model, in case the order
	/// or the number of the animations in the model changes.
	/// </summary>
	public static class DorrarenAnimationNameMapping
	{
		/// <summary>
		/// Null until initialize runs. getMappingFromName tolerates that by returning null, but
		/// insertMapping and getNumAnimations throw.
		/// </summary>
		private static List<AnimNameToInt> mappingList;
		private static int lastIdInserted;

		public static void initialize()
		{
			mappingList = new List<AnimNameToInt>();
			lastIdInserted = -1;
		}

		/// <summary>
		/// id must be exactly one more than the last inserted, so the first id after initialize
		/// must be 0. A gap or a repeat throws before anything is stored.
		/// </summary>
		public static void insertMapping(string name, int id, bool loop = false)
		{
			if (id != lastIdInserted + 1)
				throw new Exception("Error: name mappings must be consecutive");
			AnimNameToInt news = new AnimNameToInt();
			news.animationName = name;
			news.animationID = id;
			news.isLooped = loop;
			mappingList.Add(news);
			lastIdInserted = id;
		}

		public static int getNumAnimations()
		{
			return mappingList.Count;
		}

		/// <summary>
		/// Linear search by exact, case-sensitive name. The first match wins, and an unknown name
		/// returns null.
		/// </summary>
		public static AnimNameToInt getMappingFromName(string name)
		{
			if (mappingList == null) return null;
			for (int i = 0; i < mappingList.Count; i++) {
				if (mappingList[i].animationName == name) return mappingList[i];
			}
			return null;
		}

	}
}
