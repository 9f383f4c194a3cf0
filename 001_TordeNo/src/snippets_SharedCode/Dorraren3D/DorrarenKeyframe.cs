/*
 * Holds one pose sample as scale, rotation and translation with a time stamp. It composes the pose
 * into a matrix in scale-rotation-translation order and can decode a packed pose of 10 floats.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Snippets
{
	[System.Diagnostics.DebuggerDisplay("t{time} T{translation} R{rotation} S{scale}")]
	public class DorrarenKeyframe
	{
		public float time;
		public Vector3 scale;
		public Quaternion rotation;
		public Vector3 translation;

		public Matrix getTransform()
		{
			// Same product order as BoneStatus.getTransform: scale is applied first and
			// translation last.
			return Matrix.CreateScale(scale) * Matrix.CreateFromQuaternion(rotation) * Matrix.CreateTranslation(translation);
		}

		public override string ToString()
		{
			return string.Format("T{0} R{1} S{2}", translation, rotation, scale);
		}

		/// <summary>
		/// Accepts exactly 40 bytes (10 floats: scale XYZ, rotation XYZW, translation XYZ) and
		/// returns null for any other length. Time is not part of this layout, so it stays 0.
		/// </summary>
		static public DorrarenKeyframe fromSRTArray(byte[] data)
		{
			if (data.Length != 40) return null;
			var fl = new float[data.Length / 4];
			Buffer.BlockCopy(data, 0, fl, 0, data.Length);
			DorrarenKeyframe answ = new DorrarenKeyframe();
			answ.scale.X = fl[0];
			answ.scale.Y = fl[1];
			answ.scale.Z = fl[2];
			answ.rotation.X = fl[3];
			answ.rotation.Y = fl[4];
			answ.rotation.Z = fl[5];
			answ.rotation.W = fl[6];
			answ.translation.X = fl[7];
			answ.translation.Y = fl[8];
			answ.translation.Z = fl[9];
			return answ;
		}
	}
}
