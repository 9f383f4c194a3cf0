using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
	/// <summary>
	/// Loads a .k3d model, which may be gzip-compressed, into meshes, a node hierarchy, materials
	/// and animations. It caches one world transform per node, indexed by node ID.
	/// </summary>
	public class DorrarenModel
	{
		public string name;

		protected DorrarenMesh[] meshList;	// all meshes (may be unlinked FOR NOW)
		protected DorrarenNode rootNode;	// (hierarchical models only)
		protected DorrarenNode[] nodeList;	// all nodes (hierarchical models only)
		protected DorrarenNode[] nodeListWithMeshes;	// all nodes, but only ones that contain meshes

		private DorrarenMaterial[] materialList;		// may be NULL!
		private DorrarenAnimation[] rawAnimationList;	// should not be NULL
		private Dictionary<string, DorrarenAnimation> animationDictionaryByString;	// for "string" named
		// this should 'always' point to THE SAME animations in rawAnimationList if exported derived via DorrarenGenerator + Blender
		//	Unless one was added.  But for "unknown" named KMD's from tons of sources, may not be optimal, so that's fine
		private DorrarenAnimation[] animationByMappingIndex; 

		private Matrix[] currentTransforms;  // as loaded via animations or bind poses?
		private bool dirtyCurrentTransforms;

		// For some reason I'm having issue with the mesh rendering order in the default camera case, so being able to
		//  reverse this
		private bool invertedMeshRender;

		//--

		public delegate Effect EffectCreationCallback(GraphicsDevice gd, DorrarenModel model, int meshIndex, DorrarenMaterial material);

		/// <summary>
		/// When a callback is passed it replaces the default lighting entirely. World, view and
		/// projection are already set on the effect before it is called.
		/// </summary>
		public delegate void ShaderSetupCallback(Effect effect, DorrarenModel model, string meshName, ref Matrix world);

		private DorrarenModelFlags flags;

		private BoundingBox approximateBoundingBox;


		//------

		public DorrarenModel()
		{
			dirtyCurrentTransforms = true;
		}


		//-----------
		// Used to render with opposite properties (meshes in the opposite order), and nodes in that order
		public DorrarenModel setInvertedMeshRender()
		{
			invertedMeshRender = true;
			return this;
		}
		//----------------

		// Is this the best place for something like this?
		public Matrix[] computeWorldTransforms()
		{
			// The cache is cleared only by the constructor and by loadFromMemoryStream, so
			// animating nodes does not refresh it here.
			if (dirtyCurrentTransforms == false)
				return currentTransforms;

			// Obtain correct world transforms
			for (int i = 0; i < nodeList.Count(); i++)
			{
				// Parents are read from currentTransforms as already computed, so nodeList must
				// list every parent before its children. extractHierarchy ensures this by adding
				// the root first.
				if (nodeList[i].parent == null)
					currentTransforms[i] = nodeList[i].getTransform();
				else
				{
					int parent = nodeList[i].parent.ID;
					// Node ID must equal its position in nodeList. The local transform is
					// multiplied first and the parent's world transform after it.
					currentTransforms[i] = nodeList[i].getTransform() * currentTransforms[parent];
				}
			}
			dirtyCurrentTransforms = false;
			return currentTransforms;
		}




		/// <summary>
		/// Creates a new model when model is null; otherwise reloads into the given instance.
		/// </summary>
		public static DorrarenModel load(ref DorrarenModel model, GraphicsDevice gd, string fn,
			DorrarenModel.EffectCreationCallback callback = null, DorrarenModelFlags flags = DorrarenModelFlags.None)
		{
			if (model == null)
				model = new DorrarenModel();

			model.loadFromFile(gd, fn, callback, flags);
			// Only the file overload sets name; the stream overload leaves it unchanged.
			model.name = Path.GetFileName(fn); // override the name?
			return model;
		}

		public static DorrarenModel load(ref DorrarenModel model, GraphicsDevice gd, MemoryStream ms, string fnForReference,
			DorrarenModel.EffectCreationCallback callback = null, DorrarenModelFlags flags = DorrarenModelFlags.None)
		{
			if (model == null)
				model = new DorrarenModel();

			model.loadFromMemoryStream(gd, ms, fnForReference, callback, flags);
			return model;
		}




		private void extractAnimations(KMLTree animationsTree)
		{
			if (animationsTree == null)
				return;

			List<KMLTree> animations = animationsTree.findAll("animation");

			this.rawAnimationList = new DorrarenAnimation[animations.Count()];
			this.animationDictionaryByString = new Dictionary<string, DorrarenAnimation>();
			// Sized to the name mapping table. Animations whose names are not mapped are reachable
			// only by raw index or by name.
			this.animationByMappingIndex = new DorrarenAnimation[DorrarenAnimationNameMapping.getNumAnimations()];

			for (int i = 0; i < animations.Count(); i++)
			{
				DorrarenAnimation animation = DorrarenAnimation.createFromKMLTree(animations[i], this);

				this.rawAnimationList[i] = animation;

				AnimNameToInt transform = DorrarenAnimationNameMapping.getMappingFromName(animation.name);
				if (transform != null)
				{
					animation.animID = transform.animationID;
					animation.defaultLooped = transform.isLooped;
					// If two animations map to the same ID, the later one wins.
					animationByMappingIndex[animation.animID] = animation;
				}
				// Dictionary.Add throws on a duplicate animation name.
				animationDictionaryByString.Add(animation.name, animation);
			}
		}

		private bool extractHierarchy(KMLTree hierarchy)
		{
			rootNode = new DorrarenNode();

			List<KMLTree> nodeTree = hierarchy.findAll("node");
			// Exactly one top-level node is required as the root.
			if (nodeTree.Count() != 1)
				throw new Exception("Weird root node...");

			rootNode.loadNodeFromTree(this, nodeTree[0], null);	// don't link per se, since we aren't just adding unlinked meshes

			List<DorrarenNode> nodeList = new List<DorrarenNode>();
			nodeList.Add(rootNode);
			rootNode.addChildrenToNodeList(ref nodeList);	// gotta du it to it!

			// convert to array since we assume it wont change anymore
			this.nodeList = nodeList.ToArray();

			// light weight list?
			List<DorrarenNode> meshList = new List<DorrarenNode>();
			foreach (DorrarenNode node in this.nodeList) {
				if (node.meshes != null)
					meshList.Add(node);
			}
			this.nodeListWithMeshes = meshList.ToArray();

			// Create transform
			currentTransforms = new Matrix[nodeList.Count()];

			return true;
		}

		private bool extractMeshes(GraphicsDevice gd, KMLTree meshes, DorrarenModelFlags flags)
		{
			List<DorrarenMesh> mList = new List<DorrarenMesh>();
			foreach (KMLTree meshTree in meshes.findAll("mesh"))
			{
				DorrarenMesh mesh = new DorrarenMesh();
				mesh.loadMeshFromTree(gd, meshTree, flags);
				mesh.setParentModel(this);
				mList.Add(mesh);
			}

			meshList = mList.ToArray();

			return true;
		}

		private bool extractMaterials(KMLTree materials, string modelFileName)
		{
			// Convert KMDFileName into Content-based filename
			string fnOnly = Path.GetFileName(modelFileName);
			// The directory part keeps its trailing slash, e.g. "Content/models/ship.k3d" becomes
			// "Content/models/" and then "models/". Only the forward-slash prefix is stripped.
			string basePath = modelFileName.Substring(0, modelFileName.Length - fnOnly.Length);
			if (basePath.StartsWith("Content/"))
				basePath = basePath.Substring("Content/".Length);

			List<DorrarenMaterial> matList = new List<DorrarenMaterial>();

			List<KMLTree> materialTreeList = materials.findAll("material");
			for (int i = 0; i < materialTreeList.Count(); i++)
			{
				DorrarenMaterial material = new DorrarenMaterial();
				// The material ID is its position in file order, which is what getMaterialByID
				// indexes and what a mesh's "material" value refers to.
				material.ID = i;

				material.textureFileName = materialTreeList[i].getString("fn", "");
				material.originalPath = basePath;
				byte[] name = materialTreeList[i].getBytes("name");
				if (name == null)
					material.materialName = "";
				else
					material.materialName = cpp.bytesToString(name);

				matList.Add(material);
			}

			materialList = matList.ToArray();

			return true;
		}

		// This not only creates effects for meshes, but also for nodes that contain meshes
		private void createEffectsForMeshes(GraphicsDevice gd, DorrarenModel.EffectCreationCallback effectCreationCallback)
		{

			if (meshList == null)
				return;

			// Materials are looked up through the parent model, so this must run after
			// extractMaterials.
			for (int i = 0; i < meshList.Count(); i++)
			{
				DorrarenMesh mesh = meshList[i];

				// Custom implementation: if user overrides effect creation, use that instead.
				if (effectCreationCallback != null)
				{
					// The callback receives the mesh's position in meshList. Returning null falls
					// back to the default effect.
					Effect eff = effectCreationCallback(gd, this, i, mesh.getMaterial());
					if (eff != null)
					{
						mesh.setEffect(eff);
						continue;
					}
				}

				mesh.createEffect(gd, mesh.getMaterial());

			}
		}

		public DorrarenModel loadFromFile(GraphicsDevice gd, string fn, DorrarenModel.EffectCreationCallback effectCreationCallback = null, DorrarenModelFlags flags = DorrarenModelFlags.None)
		{
			// The extension check ignores case: "ship" becomes "ship.k3d", and "SHIP.K3D" is left
			// as is.
			if (!fn.ToLower().EndsWith(".k3d"))
				fn += ".k3d";

			MemoryStream ms = FileIO.readContentFile(fn);
			if (ms == null)
				throw new FileNotFoundException(fn); //should we actually throw an exception at this point?

			return loadFromMemoryStream(gd, ms, fn, effectCreationCallback, flags);
		}

		protected DorrarenModel loadFromMemoryStream(GraphicsDevice gd, MemoryStream ms, string fileNameForReference, DorrarenModel.EffectCreationCallback effectCreationCallback = null, DorrarenModelFlags _flags = DorrarenModelFlags.None)
		{
			// Reset so that reloading into an existing model recomputes its transforms.
			dirtyCurrentTransforms = true;
			flags = _flags;

			// Decompress model sent in the form of a memory stream if compressed
			if (GZipTools.isCompressedStream(ms))
				ms = GZipTools.getDecompressedStream(ms, false);

			KMLTree tree = KMLTree.createKMLTree(ms);

			if (tree == null)
				throw new Exception("Invalid k3d format");

			// Extract meshes
			KMLTree meshes = tree.getSubtree("meshes");
			if (meshes != null)
				extractMeshes(gd, meshes, flags);

			// Extract hierarchy
			KMLTree hierarchy = tree.getSubtree("hierarchy");
			if (hierarchy != null)
				extractHierarchy(hierarchy);

			// Extract materials
			KMLTree materials = tree.getSubtree("materials");
			if (materials != null)
				extractMaterials(materials, fileNameForReference);

			// Extract animations
			KMLTree animations = tree.getSubtree("animations");
			extractAnimations(animations);

			// Create objects dependent on graphics device (effects etc)
			if (!hasFlag(DorrarenModelFlags.ManipulableMesh) && !hasFlag(DorrarenModelFlags.DontLoadEffects))
				createEffectsForMeshes(gd, effectCreationCallback);

			// Needs the hierarchy; a model without one keeps the default bounding box.
			computeApproximateBoundingBox();

			return this;
		}

		private void computeApproximateBoundingBox()
		{
			if (this.nodeList == null || this.nodeListWithMeshes == null)
				return;

			// First recompute the transforms... (this computation should be hidden away from the user...)
			this.computeWorldTransforms();

			// For each mesh in each node, compute and add the transformed bounding box into the approximate DorrarenModel bounding box
			for (int i = 0; i < this.nodeListWithMeshes.Length; i++) {

				DorrarenNode node = this.nodeListWithMeshes[i];
				// node.ID indexes currentTransforms, which computeWorldTransforms has just filled.
				Matrix localModelTransformed = this.currentTransforms[node.ID];

				foreach (DorrarenMesh mesh in node.meshes) {
					BoundingBoxHelper.addTransformedBoundingBox(ref approximateBoundingBox, ref localModelTransformed, mesh.getBoundingBox());
				}
			}
		}

		// Does not check the boundingbox of any rendered subnodes (not generally useful anyways!)
		[System.Diagnostics.DebuggerStepThrough]
		public BoundingBox getApproximateBoundingBox()
		{
			return approximateBoundingBox;
		}

		// Convenience wrappers - should just use the _REF ones below
		public void render(GraphicsDevice gd, ref Matrix projection, ref Matrix view, Matrix world,
			DorrarenModel.ShaderSetupCallback shaderSetupCallback = null)
		{
			render(gd, ref projection, ref view, ref world, shaderSetupCallback);
		}


		public void render(GraphicsDevice gd, ref Matrix projection, ref Matrix view, ref Matrix world,
			DorrarenModel.ShaderSetupCallback shaderSetupCallback = null)
		{
			// Obtain correct world transforms
			computeWorldTransforms();
			renderWithWorldTransforms(gd, currentTransforms, ref projection, ref view, ref world, shaderSetupCallback);
		}

		public void renderWithWorldTransforms(GraphicsDevice gd, Matrix[] transforms,
			            ref Matrix projection, ref Matrix view, ref Matrix world,
						DorrarenModel.ShaderSetupCallback shaderSetupCallback = null)
		{
			// Render
			for (int i = 0; i < nodeListWithMeshes.Count(); i++)
			{
				DorrarenNode nodeToRender = nodeListWithMeshes[i];
				// I wouldn't say this is right, but it's what works right now
				if (invertedMeshRender) {
					// Reverses the order of nodes only; meshes inside a node keep their order.
					nodeToRender = nodeListWithMeshes[nodeListWithMeshes.Count() - 1 - i];
				}

				// Node transform first, then the model's world matrix.
				Matrix meshWorldMatrixTransform = (transforms[nodeToRender.ID] * world);

				foreach (DorrarenMesh mesh in nodeToRender.meshes)
				{
					if (mesh.isSkinned())
					{
						// Skinned meshes get the plain model world matrix plus every node
						// transform. Their per-bone placement comes from the bone matrices.
						mesh.renderWithSkinnedEffect(gd, nodeList, transforms, projection, view, world, shaderSetupCallback);	// yum allocation
					}
					else
					{
						mesh.renderWithBasicEffect(gd, ref projection, ref view, ref meshWorldMatrixTransform, shaderSetupCallback);	// yum allocation
					}
				}
			}
		}



		public void renderSubnode(GraphicsDevice gd, DorrarenNode renderedNode, ref Matrix projection, ref Matrix view, ref Matrix world, DorrarenModel.ShaderSetupCallback shaderSetupCallback = null)
		{
			if (renderedNode == null)
				return;

			computeWorldTransforms();

			{
				Matrix meshWorldMatrixTransform = currentTransforms[renderedNode.ID] * world;

				foreach (DorrarenMesh mesh in renderedNode.meshes)
				{
					if (mesh.isSkinned())
					{
						mesh.renderWithSkinnedEffect(gd, this.nodeList, currentTransforms, projection, view, world, shaderSetupCallback);	// yum allocation
					}
					else
					{
						mesh.renderWithBasicEffect(gd, ref projection, ref view, ref meshWorldMatrixTransform, shaderSetupCallback);	// yum allocation
					}
				}
			}
		}

		public DorrarenNode[] getNodeList()
		{
			return nodeList;
		}

		public DorrarenNode[] getNodeListWithMeshes()
		{
			return nodeListWithMeshes;
		}


		private bool hasFlag(DorrarenModelFlags flagCheck)
		{
			return (flags & flagCheck) != 0;
		}

		/// <summary>
		/// Linear search that returns the first node with a matching name.
		/// </summary>
		public DorrarenNode getNodeByName(string name)	// name is automatically assigned for map search
		{
			foreach (DorrarenNode node in nodeList)
			{
				if (node.name == name)
					return node;
			}
			return null;
		}




		public DorrarenAnimation getAnimationByName(string name)
		{
			// Stays null when the file had no "animations" subtree.
			if (animationDictionaryByString == null)
				return null;

			DorrarenAnimation animation;
			if (animationDictionaryByString.TryGetValue(name, out animation) == false)
				return null;	// animation not found

			return animation;
		}

		public DorrarenAnimation getAnimationByRawIndex(int index)
		{
			if (rawAnimationList == null) {
				return null;
			}

			if (index < 0 || index >= rawAnimationList.Length)
				return null;

			return rawAnimationList[index];
		}

		// Query mapped animations
		public DorrarenAnimation getAnimationByMappingIndex(int index)
		{
			if (animationByMappingIndex == null) {
				return null;
			}

			if (index < 0 || index >= animationByMappingIndex.Length)
				return null;

			return animationByMappingIndex[index];
		}

        [Obsolete("Use getAnimationByMappingIndex instead", true)]
        public DorrarenAnimation getAnimationByIndex(int index)
        {
            return null;
        }

		public DorrarenMaterial getMaterialByID(int id)
		{
			// DANGEROUS: might be null if we are rendering a model not through a route where
			// this can't be guaranteed!
			if (materialList == null || id < 0 || id >= materialList.Length)
				return null;

			return materialList[id];
		}

		public Matrix[] getCurrentTransforms()
		{
			return currentTransforms;
		}

		public Matrix getCurrentTransform(DorrarenNode node)
		{
			return currentTransforms[node.ID];
		}

		public DorrarenMesh getMeshByIndex(int idx)
		{
			if (meshList == null) {
				return null;
			}

			if (idx < 0 || idx >= meshList.Length)
				return null;
			return meshList[idx];
		}

		public DorrarenMesh[] getMeshes()
		{
			return meshList;
		}


		//--------------------

		// Obtains the set of all textures in use by this model.  Could one use this to cream all the textures
		// before rendering to be safe on e.g. iPhone?
		public List<Texture2D> getTextureList()
		{
			List<Texture2D> textureList = new List<Texture2D>();

			for (int i = 0; i < meshList.Count(); i++)
			{
				Effect eff = meshList[i].getEffect();
				if (eff == null)
					continue;

				// Entries can be null when a mesh has no texture. Effects of other types add
				// nothing.
				if (eff is BasicEffect)
				{
					textureList.Add((eff as BasicEffect).Texture);
				}
				else if (eff is SkinnedEffect)
				{
					textureList.Add((eff as SkinnedEffect).Texture);
				}
			}

			return textureList;
		}
	}
}
