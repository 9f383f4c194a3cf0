using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Snippets
{
	//! A node of a model's hierarchy: its bind transform, the meshes it holds and its children.
	/*!
		In the k3d file a {node} holds {name}, {srt,40} (scale xyz, rotation xyzw, translation xyz
		as floats), {ibp,64} (inverse bind pose, 16 floats), one {mesh}index per mesh and child {node}s.
		Nodes are numbered depth first from the root (0); animation channels use these numbers.
	*/
	public class DorrarenNode
	{
		public int ID;
		public string name;
		public DorrarenNode parent;
		public DorrarenMesh[] meshes;
		public DorrarenKeyframe keyframe;
		public Matrix inverseBindPose = Matrix.Identity;
		List<DorrarenNode> children = new List<DorrarenNode>();

		public Matrix getTransform()
		{
			return keyframe.getTransform();
		}

		public void loadNodeFromTree(DorrarenModel model, KMLTree tree, DorrarenNode parent)
		{
			this.parent = parent;
			name = tree.getString("name", "");

			byte[] srt = tree.getBytes("srt");
			keyframe = srt == null ? null : DorrarenKeyframe.fromSRTArray(srt);
			if (keyframe == null)
				keyframe = new DorrarenKeyframe() { scale = Vector3.One, rotation = Quaternion.Identity };

			byte[] ibp = tree.getBytes("ibp");
			if (ibp != null && ibp.Length == 64)
			{
				float[] m = new float[16];
				Buffer.BlockCopy(ibp, 0, m, 0, 64);
				inverseBindPose = new Matrix(m[0], m[1], m[2], m[3], m[4], m[5], m[6], m[7], m[8], m[9], m[10], m[11], m[12], m[13], m[14], m[15]);
			}

			List<DorrarenMesh> meshList = new List<DorrarenMesh>();
			foreach (KMLTree m in tree.findAll("mesh"))
			{
				DorrarenMesh mesh = model.getMeshByIndex(cpp.atoi(m.value, -1));
				if (mesh == null)
					continue;
				mesh.setParentNode(this);
				meshList.Add(mesh);
			}
			meshes = meshList.Count > 0 ? meshList.ToArray() : null;

			foreach (KMLTree child in tree.findAll("node"))
			{
				DorrarenNode node = new DorrarenNode();
				node.loadNodeFromTree(model, child, this);
				children.Add(node);
			}
		}

		//! Adds the nodes under this one, depth first, numbering them by their place in the list.
		public void addChildrenToNodeList(ref List<DorrarenNode> list)
		{
			foreach (DorrarenNode child in children)
			{
				child.ID = list.Count;
				list.Add(child);
				child.addChildrenToNodeList(ref list);
			}
		}
	}
}
