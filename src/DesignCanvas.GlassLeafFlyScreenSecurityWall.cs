/*
 * Builds the Unity scene objects for four kinds of element placed inside a frame: glass leaves,
 * fly screens, security frames and walls. Each method resolves the owning Frame through
 * VirtualCCHelper.ReleationMap and asks it to create the element model. If the model comes back
 * with the expected type, the method builds meshes and colliders from its vertex data and parents
 * the result under the frame's AttachObject. Each method then registers the element id as a node
 * in VirtualCCHelper.DrawTree and attaches that node to the nodes of related elements the frame
 * reported. Each method ends by calling UpdateStactReleation.
 */
using UnityEngine;
using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

partial class DesignCanvas : MonoBehaviour {

	#region 玻璃扇

	/// <summary>
	/// 添加玻璃扇
	/// </summary>
	/// <param name="parameter">参数</param>
	/// <param name="_id">玻璃的ID</param>
	void AddGlassLeaf(LeafParameter parameter, int _id)
	{
		// When the parameter carries no frame, the frame is looked up by OwnID; a map entry that
		// is not a Frame leaves OwnFrame unchanged.
		if(parameter.OwnFrame==null&&VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
		{
			var frame=VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
			if (frame!=null)
			{
				parameter.OwnFrame=frame;
			}
		}
		// A frame that has no scene object yet is replaced by the map's entry for the same OwnID,
		// so the later SetParent has a transform to use.
		if(parameter.OwnFrame.AttachObject==null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
		{
			var frame=VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
			if (frame!=null)
			{
				parameter.OwnFrame=frame;
			}
		}
		GameObject glassLeaf=null;
		Frame realFrame=parameter.OwnFrame;
		GlassLeaf leaf=null;

		// The frame creates the leaf model at the given world position; a null result or a ccBase
		// of another type skips all scene work below.
		var cs=realFrame.AddGlassLeaf(parameter.WorldPos);
		if (cs!=null)
		{
			leaf=cs.ccBase as GlassLeaf;
		}
		if(leaf!=null)
		{
			leaf.OwnID = parameter.OwnID;
			glassLeaf=Instantiate(_glassLeafPrefab) as GameObject;
			glassLeaf.name="GlassLeaf-"+GetGuidHashCode();
			MeshFilter mf=glassLeaf.GetComponent<MeshFilter>();
			Mesh mesh=new Mesh();
			mesh.vertices=leaf.Vertices;
			mesh.triangles=leaf.Triangles;
			mesh.uv=leaf.UVS;
			mesh.normals=leaf.Normals;
			mf.mesh=mesh;
			// A MeshCollider is added only when the prefab lacks one. The existing collider is not
			// given the new mesh here.
			MeshCollider mc= glassLeaf.GetComponent<MeshCollider>();
			if (mc == null)
			{
				glassLeaf.AddComponent<MeshCollider>();
			}
			// Copies the local vertices into _vertices4World index by index, so that array must
			// hold at least as many entries as Vertices.
			for (int i = 0; i < leaf.Vertices.Length; i++)
			{
				leaf._vertices4World[i]=leaf.Vertices[i];
			}
			//添加框
			GameObject frameObject=new GameObject();//框的容器
            // The empty container groups the leaf's frame bars and the lock under the glass
            // object. SelfManager data on each bar points back to the glass root.
            frameObject.transform.SetParent(glassLeaf.transform);
            frameObject.name="LeafFrame";
			leaf._frame.AttachObject=frameObject;
			if (leaf._frame.FrameBarList!=null)
			{
				// One prefab instance is made per bar. Its name is the bar position plus a hash
				// from GetGuidHashCode, and its mesh comes from the bar's own arrays.
				leaf._frame.FrameBarList.ForEach(x => {
					GameObject go=Instantiate(_barPrefab) as GameObject;
					go.name=x._barPosition.ToString()+"-"+GetGuidHashCode();
					MeshFilter barmf=go.GetComponent<MeshFilter>();
					Mesh barmesh=new Mesh();
					barmesh.vertices=x.Vertices;
					barmesh.triangles=x.Triangles;
					barmesh.uv=x.UVS;
					barmesh.normals=x.Normals;
					barmf.mesh=barmesh;
					MeshCollider barmc= go.GetComponent<MeshCollider>();
					if (barmc == null)
					{
						go.AddComponent<MeshCollider>();
					}
					for (int i = 0; i < x.Vertices.Length; i++)
					{
						x._vertices4World[i]=x.Vertices[i];
					}
					//计，算位置
					go.transform.localPosition=x.PosOffset3M;
				
					// OwnGameObject is the glass leaf root, not the bar itself, so a bar's
					// SelfManager resolves to the whole leaf.
					SelfManager selfManager=go.GetComponent<SelfManager>();
					selfManager.typeName=x._barPosition.ToString();
					selfManager.Vertices4World=x._vertices4World;
					selfManager.Vertices4=x.Vertices4;
					selfManager.ptNumber=x.Vertices4World.Length;
					selfManager.OwnGameObject=glassLeaf;

					// The bar is positioned while it has no parent. SetParent keeps world position
					// by default, so PosOffset3M ends up as the bar's world position.
					go.transform.SetParent(frameObject.transform);
					x.AttachObject=go;
				});
			}
			// The leaf is still unparented here, so PosOffset3M is a world position. The
			// container's world position is then set separately to P1M3.
			glassLeaf.transform.localPosition=leaf.PosOffset3M;
			frameObject.transform.position= leaf.P1M3;

			//添加锁的动画
            if (VirtualCCHelper.ParaConfig.LoadLock && leaf.LockObj == null)
            {
                // A lock is built only when the config enables locks and the leaf has none yet, so
                // calling this again for the same leaf adds no second lock.
                var lockObj = Instantiate(_lockPrefab) as GameObject;
                leaf.LockObj = lockObj;
                lockObj.name = "Lock";
                lockObj.transform.SetParent(frameObject.transform);

                // Left-opening ways put the lock on the right bar, mirrored by a -1 X scale. Ways
                // that match no branch leave the lock at the prefab's default transform under the
                // container.
                if (leaf.LeafOpenWay == LeafOpenWay.OutwardLeft||leaf.LeafOpenWay==LeafOpenWay.OutwardLeftUp||leaf.LeafOpenWay==LeafOpenWay.InwardLeft||leaf.LeafOpenWay==LeafOpenWay.InwardLeftDown)
                {
                    lockObj.transform.localPosition = leaf._frame.rightBar.CenterPtM3;
                    lockObj.transform.localRotation = Quaternion.identity;
                    lockObj.transform.localScale = new Vector3(-1, 1, 1);
                }
                else if (leaf.LeafOpenWay == LeafOpenWay.OutwardRight || leaf.LeafOpenWay == LeafOpenWay.OutwardRightUp||leaf.LeafOpenWay==LeafOpenWay.InwardRight||leaf.LeafOpenWay==LeafOpenWay.InwardRightDown)
                {
                    // Right-opening ways put the lock unmirrored on the left bar.
                    lockObj.transform.localPosition = leaf._frame.leftBar.CenterPtM3;
                    lockObj.transform.localRotation = Quaternion.identity;
                    lockObj.transform.localScale = Vector3.one;
                }
                else if (leaf.LeafOpenWay == LeafOpenWay.OutwardUp)
                {
                    // OutwardUp puts the lock on the bottom bar, turned 90 degrees about Z.
                    lockObj.transform.localPosition = leaf._frame.bottomBar.CenterPtM3;
                    lockObj.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    lockObj.transform.localScale = Vector3.one;
                }
                else if (leaf.LeafOpenWay == LeafOpenWay.InwardDown)
                {

                    // InwardDown puts it on the top bar, turned 90 degrees and mirrored on X.
                    lockObj.transform.localPosition = leaf._frame.topBar.CenterPtM3;
                    lockObj.transform.localRotation = Quaternion.Euler(0, 0, 90);
                    lockObj.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
			// The root's SelfManager gets the leaf's own vertex data; ptNumber is the length of
			// Vertices4World.
			SelfManager selfManager2=glassLeaf.GetComponent<SelfManager>();
			selfManager2.Vertices4World=leaf._vertices4World;
			selfManager2.Vertices4=leaf.Vertices4;
			selfManager2.ptNumber=leaf.Vertices4World.Length;
			selfManager2.OwnGameObject=glassLeaf;
			// Only direct children are scanned. Every child named "OpenWay" gets the open-way
			// mesh.
			for (int i = 0; i < glassLeaf.transform.childCount; i++)
			{
				if (glassLeaf.transform.GetChild(i).gameObject.name == "OpenWay")
				{
					var childObject=glassLeaf.transform.GetChild(i).gameObject;

					// X and Y are kept, and Z is replaced by the depth VirtualCCHelper gives for
					// this object's name.
					childObject.transform.localPosition = new Vector3(childObject.transform.localPosition.x, childObject.transform.localPosition.y, VirtualCCHelper.GetZValue(childObject.name));

					MeshFilter openWayMesh = childObject.GetComponent<MeshFilter>();
					Mesh mh = new Mesh();
					mh.vertices = leaf.OpenWayFrameVertices;
				
					mh.triangles= leaf.OpenWayTriangles;
				
					openWayMesh.mesh = mh;
					SelfManager selfManager=childObject.GetComponent<SelfManager>();

					selfManager.Vertices4World = leaf.OpenWayVertices4World;
					selfManager.Vertices4 = leaf.OpenWayVertices4;
					selfManager.ptNumber = leaf.OpenWayPtLength;
					// FullLine is 0 for open-way enum values below 6 and 1 otherwise; for example,
					// value 3 gives 0 and value 7 gives 1.
					selfManager.FullLine =(int)leaf.LeafOpenWay< 6?0:1;
	
				}
			}
			// Parenting comes after all positioning. World positions are kept, and only then does
			// the helper set the rotation for the open way and angle.
			glassLeaf.transform.SetParent(realFrame.AttachObject.transform);
			leaf.AttachObject=glassLeaf;
			VirtualCCHelper.SetLeafRotation(glassLeaf, leaf.LeafOpenWay, leaf.Angle);
			// 关系树
			var leafTree=new BoTree<int>();
			// The new node carries this element's id and is added to DrawTree before any link is
			// made to it.
			leafTree.Data = _id;
			VirtualCCHelper.DrawTree.AddNode(leafTree);
			// Each related element is mapped back to an id through its scene object. A negative id
			// means no match, and that element is skipped.
			cs.releationlist.ForEach(x =>
				{
					var ccid=VirtualCCHelper.GetIDByCCGameObject(x.OwnElement.AttachObject);
					if (ccid >= 0)
					{
						BoTree<int> targetNode=VirtualCCHelper.DrawTree.Nodes.Where(item => item.Data == ccid).FirstOrDefault();
						//处理
						if (!targetNode.ReleationData.Any(item => item.Data == _id))
						{
							targetNode.ReleationData.Add(leafTree);
						}
					}
				});
			// The final step runs only after the scene object and the tree node both exist.
			UpdateStactReleation(_id, glassLeaf, leaf);
		}
	}
	#endregion

	#region 飞屏
	/// <summary>
	/// 添加飞屏
	/// </summary>
	void AddFlyScreen(FlyScreenParameter parameter, int _id)
	{
        // The frame is resolved the same way as for glass leaves: first when OwnFrame is missing,
        // then when its scene object is missing.
        if (parameter.OwnFrame == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var frame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (frame != null)
            {
                parameter.OwnFrame = frame;
            }
        }
        if (parameter.OwnFrame.AttachObject == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var frame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (frame != null)
            {
                parameter.OwnFrame = frame;
            }
        }
        GameObject glassLeaf = null;
        Frame realFrame = parameter.OwnFrame;
        FlyScreen leaf = null;

        // The frame creates a FlyScreen model at the world position. No bars, lock or open-way
        // child are built for it.
        var cs = realFrame.AddFlyScreen(parameter.WorldPos);
        if (cs != null)
        {
            leaf = cs.ccBase as FlyScreen;
        }
        if (leaf != null)
        {
			leaf.OwnID = parameter.OwnID; 
            // The fly screen is a single prefab instance whose mesh and collider come straight
            // from the model.
            glassLeaf = Instantiate(_flyScreenPrefab) as GameObject;
            glassLeaf.name = "FlyScreen-" + GetGuidHashCode();
            MeshFilter mf = glassLeaf.GetComponent<MeshFilter>();
            Mesh mesh = new Mesh();
            mesh.vertices = leaf.Vertices;
            mesh.triangles = leaf.Triangles;
            mesh.uv = leaf.UVS;
            mesh.normals = leaf.Normals;
            mf.mesh = mesh;
            MeshCollider mc = glassLeaf.GetComponent<MeshCollider>();
            if (mc == null)
            {
                glassLeaf.AddComponent<MeshCollider>();
            }
            for (int i = 0; i < leaf.Vertices.Length; i++)
            {
                leaf._vertices4World[i] = leaf.Vertices[i];
            }
      
			// The fly screen is positioned before it is parented under the frame, so PosOffset3M
			// acts as a world position.
			glassLeaf.transform.localPosition =leaf.PosOffset3M;
            SelfManager selfManager2 = glassLeaf.GetComponent<SelfManager>();
            selfManager2.Vertices4World = leaf._vertices4World;
            selfManager2.Vertices4 = leaf.Vertices4;
            selfManager2.ptNumber = leaf.Vertices4World.Length;
            selfManager2.OwnGameObject = glassLeaf;

            glassLeaf.transform.SetParent(realFrame.AttachObject.transform);
            leaf.AttachObject = glassLeaf;
            // 关系树
            var leafTree = new BoTree<int>();
            leafTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(leafTree);
            // The fly screen is linked into the nodes of related elements, skipping unknown ids
            // and ids already present.
            cs.releationlist.ForEach(x =>
            {
				var ccid=VirtualCCHelper.GetIDByCCGameObject(x.OwnElement.AttachObject);
				if (ccid >= 0)
				{
					BoTree<int> targetNode=VirtualCCHelper.DrawTree.Nodes.Where(item => item.Data == ccid).FirstOrDefault();
					//处理
					if (!targetNode.ReleationData.Any(item => item.Data == _id))
					{
						targetNode.ReleationData.Add(leafTree);
					}
				}
            });
            UpdateStactReleation(_id, glassLeaf, leaf);
        }
    }

	#endregion

	#region 机制窗

	/// <summary>
	/// 添加机制窗
	/// </summary>
	void AddSecurityFrame(SecurityParameter parameter, int _id)
	{
        // The owning frame is resolved by OwnID, as in the other methods.
        if (parameter.OwnFrame == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var frame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (frame != null)
            {
                parameter.OwnFrame = frame;
            }
        }
        if (parameter.OwnFrame.AttachObject == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
        {
            var frame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
            if (frame != null)
            {
                parameter.OwnFrame = frame;
            }
        }
        GameObject SecurityRoot = null;
        Frame realFrame = parameter.OwnFrame;
        SecurityFrame leaf = null;
        // Unlike the other element kinds, the frame receives the whole SecurityParameter rather
        // than only a position.
        var cs = realFrame.AddSecurityFrame(parameter);

        if (cs != null)
        {
            leaf = cs.ccBase as SecurityFrame;
        }
        if (leaf != null)
        {
			leaf.OwnID = parameter.OwnID; 
            //空物体-容器
            SecurityRoot = new GameObject("SecurityRoot-" + GetGuidHashCode());
            leaf.AttachObject = SecurityRoot;
            //添加框
            GameObject frameObject = new GameObject();//框的容器
            frameObject.transform.SetParent(SecurityRoot.transform);
            frameObject.name = "LeafFrame";
            leaf._frame.AttachObject = frameObject;
            if (leaf._frame.FrameBarList != null)
            {
                leaf._frame.FrameBarList.ForEach(x => {
                    GameObject go = Instantiate(_barPrefab) as GameObject;
                    go.name = x._barPosition.ToString()+"-"+GetGuidHashCode();
                    MeshFilter barmf = go.GetComponent<MeshFilter>();
					Mesh barmesh = new Mesh();
					barmesh.vertices = x.Vertices;
					barmesh.triangles = x.Triangles;
					barmesh.uv = x.UVS;
					barmesh.normals = x.Normals;
					barmf.mesh = barmesh;
					MeshCollider barmc = go.GetComponent<MeshCollider>();
					if (barmc == null)
					{
						go.AddComponent<MeshCollider>();
					}
					for (int i = 0; i < x.Vertices.Length; i++)
					{
						x._vertices4World[i] = x.Vertices[i];
					}
					//计，算位置
					go.transform.localPosition = x.PosOffset3M;

					// Frame bars get a typeName from their position; the security bars below get
					// none.
					SelfManager selfManager = go.GetComponent<SelfManager>();
					selfManager.typeName = x._barPosition.ToString();
					selfManager.Vertices4World = x._vertices4World;
                    selfManager.Vertices4 = x.Vertices4;
                    selfManager.ptNumber = x.Vertices4World.Length;
                    selfManager.OwnGameObject = SecurityRoot;

                    go.transform.SetParent(frameObject.transform);
					x.AttachObject = go;
				});
            }
			// The root is placed at PosOffset3M and the bar container at P1M3, both in world
			// space, before the root joins the frame.
			SecurityRoot.transform.localPosition = leaf.PosOffset3M;
			frameObject.transform.position = leaf.P1M3;

			SecurityRoot.transform.SetParent(realFrame.AttachObject.transform);
            // The security bar container is created at the world origin after the root is
            // parented. Its bars keep the world positions given by their PosOffset3M.
            GameObject securityBarObject = new GameObject("SecurityBarList");
            securityBarObject.transform.SetParent(SecurityRoot.transform);
            // Each security bar is built like a frame bar: prefab instance, mesh from the model,
            // collider if missing, and world vertex copy.
            leaf.SecurityBarList.ForEach(SecBar => {
                var go = Instantiate(_barPrefab) as GameObject;
                go.name = "SecBar-"+GetGuidHashCode();
                MeshFilter barmf = go.GetComponent<MeshFilter>();
                Mesh barmesh = new Mesh();
                barmesh.vertices = SecBar.Vertices;
                barmesh.triangles = SecBar.Triangles;
                barmesh.uv = SecBar.UVS;
                barmesh.normals = SecBar.Normals;
                barmf.mesh = barmesh;
                MeshCollider barmc = go.GetComponent<MeshCollider>();
                if (barmc == null)
                {
                    go.AddComponent<MeshCollider>();
                }
                for (int i = 0; i < SecBar.Vertices.Length; i++)
                {
                    SecBar._vertices4World[i] = SecBar.Vertices[i];
                }
                //计，算位置
                go.transform.localPosition = SecBar.PosOffset3M;

                SelfManager selfManager = go.GetComponent<SelfManager>();
                selfManager.Vertices4World = SecBar._vertices4World;
                selfManager.Vertices4 = SecBar.Vertices4;
                selfManager.ptNumber = SecBar.Vertices4World.Length;
                selfManager.OwnGameObject = SecurityRoot;

                go.transform.SetParent(securityBarObject.transform);
                SecBar.AttachObject = go;
            });
            // The container is stored on the model so the security bars can be found as one group.
            leaf.SecurityListGameObject = securityBarObject;
            // 关系树
            var leafTree = new BoTree<int>();
            leafTree.Data = _id;
            VirtualCCHelper.DrawTree.AddNode(leafTree);
            // The security frame is registered in the relation tree with the same duplicate guard
            // as the other elements.
            cs.releationlist.ForEach(x =>
            {
				var ccid=VirtualCCHelper.GetIDByCCGameObject(x.OwnElement.AttachObject);
				if (ccid >= 0)
				{
					BoTree<int> targetNode=VirtualCCHelper.DrawTree.Nodes.Where(item => item.Data == ccid).FirstOrDefault();
					//处理
					if (!targetNode.ReleationData.Any(item => item.Data == _id))
					{
						targetNode.ReleationData.Add(leafTree);
					}
				}
            });
            // The root container, not a mesh object, is passed as the element's scene object.
            UpdateStactReleation(_id, SecurityRoot, leaf);
        }
    }
    #endregion

    #region 墙体
    /// <summary>
    /// 添加墙
    /// </summary>
    void AddWall(WallParameter parameter, int _id)
	{
		// The wall's owning frame is looked up by OwnID in the same two steps.
		if (parameter.OwnFrame == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
		{
			var frame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
			if (frame != null)
			{
				parameter.OwnFrame = frame;
			}
		}
		if (parameter.OwnFrame.AttachObject == null && VirtualCCHelper.ReleationMap.ContainsKey(parameter.OwnID))
		{
			var frame = VirtualCCHelper.ReleationMap[parameter.OwnID] as Frame;
			if (frame != null)
			{
				parameter.OwnFrame = frame;
			}
		}
		GameObject wall = null;//墙体物体
		Frame realFrame = parameter.OwnFrame;
		Wall leaf = null;

		// The frame creates the Wall model at the world position; only a Wall result goes on to
		// build a scene object.
		var cs = realFrame.AddWall(parameter.WorldPos);
		if (cs != null)
		{
			leaf = cs.ccBase as Wall;
		}
		if (leaf != null)
		{
			leaf.OwnID = parameter.OwnID;
			// A wall is a single prefab instance with no child parts.
			wall = Instantiate(_wallPrefab) as GameObject;
			wall.name = "Wall-" + GetGuidHashCode();
			MeshFilter mf = wall.GetComponent<MeshFilter>();
			Mesh mesh = new Mesh();
			mesh.vertices = leaf.Vertices;
			mesh.triangles = leaf.Triangles;
			mesh.uv = leaf.UVS;
			mesh.normals = leaf.Normals;
			mf.mesh = mesh;
			MeshCollider mc = wall.GetComponent<MeshCollider>();
			if (mc == null)
			{
				wall.AddComponent<MeshCollider>();
			}
			for (int i = 0; i < leaf.Vertices.Length; i++)
			{
				leaf._vertices4World[i] = leaf.Vertices[i];
			}
			// PosOffset3M is set before parenting and is kept as the world position by SetParent.
			wall.transform.localPosition = leaf.PosOffset3M;
			wall.transform.SetParent(realFrame.AttachObject.transform);
			leaf.AttachObject = wall;
			// 关系树
			var leafTree = new BoTree<int>();
			leafTree.Data = _id;
			VirtualCCHelper.DrawTree.AddNode(leafTree);
			// The wall's tree node is attached under each related element's node unless one with
			// this id is already there.
			cs.releationlist.ForEach(x =>
				{
					var ccid=VirtualCCHelper.GetIDByCCGameObject(x.OwnElement.AttachObject);
					if (ccid >= 0)
					{
						BoTree<int> targetNode=VirtualCCHelper.DrawTree.Nodes.Where(item => item.Data == ccid).FirstOrDefault();
						//处理
						if (!targetNode.ReleationData.Any(item => item.Data == _id))
						{
							targetNode.ReleationData.Add(leafTree);
						}
					}
				});
			// The wall's tree node and scene object exist at this point, and both go to the final
			// update.
			UpdateStactReleation(_id,wall, leaf);
		}
	}
    #endregion
}
