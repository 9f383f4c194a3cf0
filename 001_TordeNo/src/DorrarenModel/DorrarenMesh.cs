/*
 * Turns one mesh node of a parsed KMLTree into drawable data. loadMeshFromTree reads counts and
 * format flags and picks an XNA vertex type. It then either uploads vertex and index bytes to GPU
 * buffers or, under the ManipulableMesh flag, unpacks them into a flat float array, and grows the
 * mesh bounding box from vertex positions. DorrarenModel calls loadMeshFromTree, then
 * setParentModel, and later createEffect with the material found through that parent model. Both
 * render methods reuse the stored buffers, face count and indexed flag, issuing an indexed or
 * plain triangle-list draw for each effect pass.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
	public class DorrarenMesh
	{
		private string meshName;
		private int meshIndex;
		private int vertexCount;
		private int faceCount;
		/// <summary>
		/// Index into the parent model's material list; the default -1 makes getMaterial return
		/// null.
		/// </summary>
		private int materialID;
		private bool hasNormals;
		private bool hasTangentSpaceData;
		private bool hasColors;
		private int uvChannels;
		/// <summary>
		/// Above zero marks the mesh as skinned, and it also selects the vertex type and the
		/// SkinnedEffect weights per vertex.
		/// </summary>
		private int maxSkinningBones;
		private bool _isIndexed;	// important,  can't change midway through chunk rendering because it's used at render time
		/// <summary>
		/// Bytes per index: any value other than 4 is treated as 16-bit when the index buffer is
		/// built.
		/// </summary>
		private int indexSize;

		/// <summary>
		/// Always allocated, so getMeshData never returns null; vsData is filled only on
		/// ManipulableMesh loads.
		/// </summary>
		private ManipulableMeshData rawMeshData = new ManipulableMeshData();

		private DorrarenNode parentNode;		// mostly used for hierarchical meshes
		private DorrarenModel parentModel;   // for all meshes? or only linked hierarchy meshes?

		private BoundingBox boundingBox;

		//----

		// d3d graphics device
		private Type vertexType;
		private VertexBuffer vertexBuffer;
		private IndexBuffer indexBuffer;
		/// <summary>
		/// Stays null until createEffect or setEffect assigns it.
		/// </summary>
		private Effect effect = null;
		/// <summary>
		/// Reused between skinned draws and reallocated only when the node count changes.
		/// </summary>
		private Matrix[] boneTransforms;


		//----------

		private static ITextureLoader textureLoader;
		
		//--------------

		static DorrarenMesh()
		{
			// Resolved once for the type, before any mesh exists, so every mesh shares one loader.
			textureLoader = ServiceManager.GetService<ITextureLoader>(true);

		}


		//--------------

		// DEPRECATED!
		public void getRenderData(out VertexBuffer vertexBuffer, out IndexBuffer indexBuffer, out int nFaces)
		{
			vertexBuffer = this.vertexBuffer;
			indexBuffer = this.indexBuffer;
			nFaces = faceCount;
		}

		public int getNumFaces()
		{
			return faceCount;
		}

		public bool isIndexed()
		{
			return _isIndexed;
		}

		public int getMeshIndex()
		{
			return this.meshIndex;
		}

		public Effect getEffect() { return effect; }
		public void setEffect(Effect eff) { effect = eff; }


		public BoundingBox getBoundingBox()
		{
			return boundingBox;
		}

		// Necessary to add skinning bones in
		public bool isSkinned() {
			return maxSkinningBones > 0;
		}

		internal void setParentNode(DorrarenNode node)
		{
			parentNode = node;
		}

		public DorrarenNode getParentNode()
		{
			return parentNode;
		}


		internal void setParentModel(DorrarenModel parentModel)
		{
			this.parentModel = parentModel;
		}

		public DorrarenModel getParentModel()
		{
			return parentModel;
		}

		public DorrarenMaterial getMaterial()
		{
			// Without a parent model there is no material list; an out-of-range materialID also
			// yields null through getMaterialByID.
			if (parentModel == null) return null;

			return parentModel.getMaterialByID(this.materialID);
		}

		public ManipulableMeshData getMeshData()
		{
			return this.rawMeshData;
		}


		//-------------

		// May throw memory errors
		internal bool loadMeshFromTree(GraphicsDevice gd, KMLTree tree, DorrarenModelFlags flags)
		{

			meshName = tree.getString("name", "");
			meshIndex = tree.getInt("idx", -1);
			vertexCount = tree.getInt("vertexs", 0);	// not using this for now, because if this is an indexed array, could possibly be more vertexs than indices*3... but who knows
			faceCount = tree.getInt("faces", 0);
			materialID = tree.getInt("material", -1);
			hasNormals = tree.getBool("hasNormals", true);
			hasTangentSpaceData = tree.getBool("hasTSD", false);
			hasColors = tree.getBool("hasColors", false);
			uvChannels = tree.getInt("uvChannels", 0);
			maxSkinningBones = tree.getInt("maxSkinningBones", 0);
			indexSize = tree.getInt("indexSize", 2);

			try
			{
				// Only three flag combinations map to a vertex type; any other throws here, and
				// the mesh reports failure before any buffer is created.
				vertexType = calculateVertexType();
			}
			catch
			{
				return false;
			}

			byte[] vertexShaderBytes = tree.getBytes("vsdata");
			byte[] indices = tree.getBytes("index");  // not indexed if this is null
			// Indexing is decided only by whether index bytes exist in the tree.
			_isIndexed = (indices != null);
			this.rawMeshData.setFormat(tree.getString("vsFormat", ""));

			// Support this hack
			if ((flags & DorrarenModelFlags.ManipulableMesh) != 0)
			{
				// Must convert to non-indexed form
				if (_isIndexed)
				{
					// Expands each index into a full copy of its vertex, so the float array lists
					// triangle corners in draw order.
					vertexShaderBytes = convertVertexDataToNonIndexed(vertexShaderBytes, indices, indexSize, vertexCount);
					indices = null;
					if (vertexShaderBytes == null) throw new Exception("Error: manipulable indexed mesh could not be transformed");
				}

				// Because I'm writing notes, the results of this is an array of just floats noting vertex positions.  The vertexCount is total vertices
				if (vertexShaderBytes.Length % 4 != 0) throw new Exception("Wrong VS%4 data");
				// Every 4 bytes become one float, so 96 bytes give 24 floats; no GPU buffers are
				// made on this path.
				rawMeshData.vsData = new float[vertexShaderBytes.Length / 4];
				Buffer.BlockCopy(vertexShaderBytes, 0, rawMeshData.vsData, 0, vertexShaderBytes.Length);
			}
			else
			{
				// Non-indexed meshes store every triangle corner, so 10 faces need 30 vertices;
				// indexed ones use the stored vertex count.
				int nVertexOrIndex = vertexCount;
				if (!_isIndexed)
					nVertexOrIndex = faceCount * 3;  // instead of vertex count for normal array-based mesh

				vertexBuffer = new VertexBuffer(gd, vertexType, nVertexOrIndex, BufferUsage.WriteOnly);		// bad for buffers that we call GetData on
				vertexBuffer.SetData(vertexShaderBytes);

				// mesh index buffer can't be created if there are no indices
				if (_isIndexed && indices.Length != 0)
				{
					// Three indices per face; indexSize 4 selects 32-bit indices, anything else
					// 16-bit.
					indexBuffer = new IndexBuffer(gd, indexSize == 4 ? IndexElementSize.ThirtyTwoBits : IndexElementSize.SixteenBits, faceCount * 3, BufferUsage.WriteOnly);
					indexBuffer.SetData(indices);
				}
			}

			// Runs on both paths, on the expanded data when the mesh was converted, so the box
			// covers the same positions either way.
			calculateBoundingBox(vertexShaderBytes);

			return true;
		}


		// This really is just a view for debugging purposes so I don't care is all vsData is copied multiple times
		private byte[] convertVertexDataToNonIndexed(byte[] vertexShaderData, byte[] indices, int indexSize, int vertexCount)
		{
			int i, j;
			MemoryStream ms = new MemoryStream();

			// Per-vertex byte size derived from the total, e.g. 128 bytes over 4 vertices gives
			// 32.
			int vertexDataSize = vertexShaderData.Length / vertexCount;

			for (i=0; i < indices.Length; i += indexSize)
			{
				// read index into a 32-bit uint
				j = 0;
				// Indices are read little-endian: bytes 0x03, 0x00 give j = 3, so with 32-byte
				// vertices the copy starts at byte 96.
				if (indexSize == 2) {
					j |= indices[i];
					j |= indices[i+1] << 8;
				} else {
					j |= indices[i + 0];
					j |= indices[i + 1] << 8;
					j |= indices[i + 2] << 16;
					j |= indices[i + 3] << 24;
				}

				// find vertex data?
				int vertexDataIndex = vertexDataSize * j;

				ms.Write(vertexShaderData, vertexDataIndex, vertexDataSize);
			}

			// Result length is (indices.Length / indexSize) * vertexDataSize.
			return ms.ToArray();
		}

		private void calculateBoundingBox(byte[] vertexData)
		{
			// Added for BoundingBox //

			for (int i = 0; i < vertexData.Length / (rawMeshData.stride * 4); i++)
			{
				// stride and positionIndex count floats, hence the factor 4. With stride 8 and
				// positionIndex 0, vertex 2 starts at byte 64 and x, y, z are read at 64, 68 and
				// 72. Both come from rawMeshData, which received the vsFormat string before this
				// runs.
				int idx = i * rawMeshData.stride * 4 + (rawMeshData.positionIndex * 4);

				Vector3 pos = new Vector3(BitConverter.ToSingle(vertexData, idx),
					BitConverter.ToSingle(vertexData, idx + 4),
					BitConverter.ToSingle(vertexData, idx + 8));

				BoundingBoxHelper.addVertex(ref boundingBox, pos);
			}
		}

		public Type calculateVertexType()
		{
			if (hasNormals && !hasColors && uvChannels == 1 && maxSkinningBones == 0 && !hasTangentSpaceData)
				return typeof(VertexPositionNormalTexture);
			if (hasNormals && !hasColors && uvChannels == 1 && maxSkinningBones > 0 && !hasTangentSpaceData)
				return typeof(VertexPositionNormalTextureSkin);
			if (hasNormals && hasColors && uvChannels == 1 && maxSkinningBones == 0 && !hasTangentSpaceData)
				return typeof(VertexPositionNormalTextureColor);

			throw new Exception("Unknown vertex type");
		}

		public int getMaxSkinningBones()
		{
			return maxSkinningBones;
		}


		/// <summary>
		/// Goes through the shared static loader, with the material's base folder as the default
		/// path.
		/// </summary>
		private Texture2D loadModelTexture(string defaultPath, string fn)
		{
			return textureLoader.safeLoadTexture2D(defaultPath, fn);
		}


		internal void createEffect(GraphicsDevice gd, DorrarenMaterial material)
		{
			string defaultPath = material.originalPath; // for model?
			string fn = material.textureFileName;

			if (maxSkinningBones == 0)
			{
				// want to do a basic effect
				BasicEffect be = new BasicEffect(gd);
				if (!String.IsNullOrWhiteSpace(fn))
				{
					be.TextureEnabled = true;
					// A blank file name leaves texturing off instead of loading a texture.
					be.Texture = loadModelTexture(defaultPath, fn);
				}
				else
					be.TextureEnabled = false;

				be.DiffuseColor = Color.White.ToVector3();
				be.AmbientLightColor = Color.White.ToVector3();
				this.effect = be;

			}
			else
			{
				// use skinned effect
				SkinnedEffect sbe = new SkinnedEffect(gd);
				// Skinned meshes request a texture even when the file name is blank.
				sbe.Texture = loadModelTexture(defaultPath, fn);
				sbe.DiffuseColor = Color.White.ToVector3();
				sbe.AmbientLightColor = Color.White.ToVector3();
				sbe.SpecularColor = Color.Black.ToVector3();
				// SkinnedEffect takes 1, 2 or 4 weights: 0 or 1 bones give 1, 2 give 2, and 3 or
				// more round up to 4.
				sbe.WeightsPerVertex = maxSkinningBones <= 1 ? 1 : (maxSkinningBones == 2 ? 2 : 4);
				sbe.EmissiveColor = Color.Black.ToVector3();
				this.effect = sbe;
			}
		}



		public void renderWithSkinnedEffect(GraphicsDevice gd, DorrarenNode[] nodeList, Matrix[] worldTransforms, Matrix projection, Matrix view, Matrix world, DorrarenModel.ShaderSetupCallback shaderSetupCallback = null)
		{
			if (vertexBuffer == null)
				return;

			int i;

			SkinnedEffect se = this.effect as SkinnedEffect;

			// setup constants in shader
			
			se.World = world;
			// The model-level world is used rather than a per-node matrix, since each bone matrix
			// already carries its node's world transform.
			se.View = view;
			se.Projection = projection;

			// A callback replaces the default lighting entirely; the three matrices above are set
			// either way.
			if (shaderSetupCallback != null)
				shaderSetupCallback(se, parentModel, this.meshName, ref world);
			else
			{

				se.DirectionalLight0.Enabled = true;
				se.DirectionalLight0.DiffuseColor = Color.White.ToVector3();
				// Once normalized, (1, 0, -1) becomes about (0.707, 0, -0.707).
				Vector3 direction = new Vector3(1, 0, -1);
				direction.Normalize();
				se.DirectionalLight0.Direction = direction;
				se.AmbientLightColor = Color.White.ToVector3();
				se.DiffuseColor = Color.White.ToVector3();
				se.EmissiveColor = Color.Black.ToVector3();
			}

			if (boneTransforms == null || boneTransforms.Length != nodeList.Count())
				boneTransforms = new Matrix[nodeList.Count()];

			
			for (i = 0; i < boneTransforms.Length; i++)
			{
				// Bone i pairs with node i, so vertex bone indices follow nodeList order, and
				// worldTransforms must be at least that long. The inverse bind pose moves vertices
				// into bone space before the animated world transform applies.
				boneTransforms[i] = nodeList[i].inverseBindPose * worldTransforms[i];
			}

			se.SetBoneTransforms(boneTransforms);

			for (i = 0; i < se.CurrentTechnique.Passes.Count; i++)
			{
				EffectPass pass = se.CurrentTechnique.Passes[i];

				if (pass != null)
				{
					pass.Apply();

					if (_isIndexed)
					{
						gd.SetVertexBuffer(vertexBuffer);
						gd.Indices = indexBuffer;
						// Draws faceCount triangles from index 0 and tells the device that the
						// vertices used span faceCount*3 entries.
						gd.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, faceCount * 3, 0, faceCount);

					}
					else
					{
						gd.SetVertexBuffer(vertexBuffer);

						gd.DrawPrimitives(PrimitiveType.TriangleList, 0, faceCount);

					}
				}
			}

		}

		public void renderWithBasicEffect(GraphicsDevice gd, ref Matrix projection, ref Matrix view, ref Matrix world, DorrarenModel.ShaderSetupCallback shaderSetupCallback = null)
		{
			if (vertexBuffer == null)
				return;

			// Meshes with no faces draw nothing.
			if (faceCount <= 0)
				return;

			BasicEffect be = this.effect as BasicEffect;

			// Only a BasicEffect gets matrices here; any other effect gets them from the callback,
			// which receives world by reference.
			if (be != null)
			{
				be.World = world;
				be.View = view;
				be.Projection = projection;

			}

			// The callback gets the effect whatever its type, so custom effects made by an
			// EffectCreationCallback are configured there.
			if (shaderSetupCallback != null)
				shaderSetupCallback(effect, parentModel, this.meshName, ref world);
			else
			{
				be.LightingEnabled = true;
				be.DirectionalLight0.Enabled = true;
				// The defaults here use gray light and ambient, dimmer than the white used for
				// skinned meshes.
				be.DirectionalLight0.DiffuseColor = Color.Gray.ToVector3();
				Vector3 direction = new Vector3(1, 0, -1);
				direction.Normalize();
				be.DirectionalLight0.Direction = direction;
				be.AmbientLightColor = Color.Gray.ToVector3();
				be.DiffuseColor = Color.White.ToVector3();
				be.PreferPerPixelLighting = false;
			}

			foreach (EffectPass pass in effect.CurrentTechnique.Passes)
			{
				if (pass != null)
				{
					pass.Apply();

					if (_isIndexed)
					{
						gd.SetVertexBuffer(vertexBuffer);
						gd.Indices = indexBuffer;
						gd.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, faceCount * 3, 0, faceCount);
					}
					else
					{
						gd.SetVertexBuffer(vertexBuffer);
						gd.DrawPrimitives(PrimitiveType.TriangleList, 0, faceCount);
					}
				}
			}
		}
	}

}
