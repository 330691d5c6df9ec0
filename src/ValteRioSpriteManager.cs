/*
 * Batches sprite geometry for one frame and draws it with Unity's immediate-mode GL calls. Callers
 * append vertices with addVertex, then the matching triangle indices with addIndexAndMaterial,
 * which groups indices into runs sharing a material; OnPostRender replays each run as GL triangles
 * and reset rewinds the counters for the next frame. Materials are cloned from the templates
 * loaded by init and cached per texture name in four dictionaries, one per blend or depth variant,
 * and init must run before anything else because the buffer arrays are null until then.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

class ValteRioSpriteManager
{
	/// <summary>
	/// メッシュ情報管理クラス
	/// </summary>
	private struct MeshInfo
    {
        public Vector3[]								m_vertexs;          // 頂点座標
        public Vector2[]								m_uvs;              // テクスチャ座標
        public Color[]									m_colors;           // 色情報
        public Material[]								m_materials;        // マテリアル情報
        /// <summary>
        /// One index list per material run; m_indexsCount holds how many entries of each list are
        /// in use this frame, while the list's Count is its padded capacity.
        /// </summary>
        public List<List<int>>							m_indexs;	        // インデックス情報
        public List<int>								m_indexsCount;      // インデックス数
        public Material									currentMaterial;    // 現在のマテリアル
        /// <summary>
        /// Hash code of the first material set since the last reset; 0 means no material has been
        /// set yet.
        /// </summary>
        public int										code;               // 現在のマテリアルコード
        public int										vertex_count;       // 頂点数
        public int										material_count;     // マテリアル数

		/// <summary>
		/// 初期化処理
		/// </summary>
		public void init()
		{
			// Vertex arrays start at 512 and grow by 512 in addVertex; m_materials is never grown,
			// so a frame can hold at most 512 material runs.
			m_vertexs						= new Vector3[512];
            m_uvs							= new Vector2[512];
            m_colors						= new Color[512];
            m_materials						= new Material[512];
            m_indexs						= new List<List<int>>();
            m_indexsCount					= new List<int>();
            vertex_count					= 0;
            material_count					= 0;
            code							= 0;
		}
	}

	private MeshInfo m_drawBuffer			= new MeshInfo() ;                  // 描画バッファ

	protected static Material m_materialBase					= null;                 // 通常用マテリアル
	protected static Material m_materialReverse					= null;                 // 反転用マテリアル
	protected static Material m_materialNoDepth					= null;				    // 深度なし
	protected static Material m_materialAdd						= null;                 // 加算用マテリアル
	protected static Material m_materialTextBase				= null;                 // テキスト用通常用マテリアル
	protected static Material m_materialTextReverse				= null;                 // テキスト用反転用マテリアル
	protected static Material m_materialTextNoDepth				= null;                 // テキスト用深度なし
	protected static Material m_materialMultiTexture			= null;                 // マルチテクスチャ用マテリアル
	private Material		  m_currentMaterial					= null;                 // GLでくくられているもの

	////////////////////////////////////////////////////////////////////////
	// マテリアル管理領域
	////////////////////////////////////////////////////////////////////////
	protected Dictionary<string,Material> m_materialMap			= new Dictionary<string,Material>();            // マテリアル管理ディクショナリ
	protected Dictionary<string,Material> m_materialMapNoDepth	= new Dictionary<string,Material>();            // マテリアル管理ディクショナリ
	protected Dictionary<string,Material> m_materialMapReverse	= new Dictionary<string,Material>();            // マテリアル管理ディクショナリ
	protected Dictionary<string,Material> m_materialMapAdd		= new Dictionary<string,Material>();            // マテリアル管理ディクショナリ

	/// <summary>
	/// 描画スレッド管理
	/// </summary>
	private SpriteThread sprite_thread			= new SpriteThread();

    /// <summary>
    /// 初期化処理
    /// </summary>
	private void Awake()
	{
    }

	public void init()
	{
		m_drawBuffer.init();
        
        ///////////////////////////////////////////////////////////////////////////////
        // マテリアル生成
        ///////////////////////////////////////////////////////////////////////////////
        // 基本マテリアルの生成
        m_materialBase               = (Material)Resources.Load("FrameWork/NormalMaterial");
        m_materialReverse            = (Material)Resources.Load("FrameWork/ReverseMaterial");
        m_materialNoDepth            = (Material)Resources.Load("FrameWork/NoDepthMaterial");
        m_materialAdd                = (Material)Resources.Load("FrameWork/AddMaterial");
        m_materialMultiTexture       = (Material)Resources.Load("FrameWork/MultiTexMaterial");
        m_materialTextBase			 = (Material)Resources.Load("FrameWork/TextNormal");
        m_materialTextReverse		 = (Material)Resources.Load("FrameWork/TextReverse");
        m_materialTextNoDepth		 = (Material)Resources.Load("FrameWork/TextNoDepth");
		// CaptureFadeObject gets its own copy of the no-depth template, so changes to its
		// properties do not reach the shared template.
		CaptureFadeObject.m_baseMaterial = new Material(m_materialNoDepth);

		sprite_thread.init();
	}

	/// <summary>
	/// マルチテクスチャ用マテリアル取得処理
	/// </summary>
	public Material getMultiTexture()
	{
		return m_materialMultiTexture;
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	public virtual void Update()
	{
    }

	/// <summary>
	/// バッファクリアリングメソッド
	/// </summary>
	public void reset()
    {
        // Only counters and material slots are rewound; vertex arrays and index lists keep their
        // size and old contents, which later writes overwrite, so buffers grown in one frame stay
        // grown.
        m_drawBuffer.vertex_count        = 0;
        m_drawBuffer.material_count      = 0;
        for (int ii = 0; ii < m_drawBuffer.m_indexsCount.Count; ii++)
        {
			m_drawBuffer.m_indexsCount[ii] = 0;
        }
        m_drawBuffer.currentMaterial     = null;
        m_drawBuffer.code                = 0;
        for (int ii = 0; ii < m_drawBuffer.m_materials.Length; ii++)
        {
            m_drawBuffer.m_materials[ii] = null;
        }
    }

	/// <summary>
	/// マテリアルが作られているかを判定する処理
	/// </summary>
	public bool isSetingMaterial(string name)
	{
		// Checks only the normal-variant map; a name cached just in the reverse, no-depth or
		// additive map returns false.
		return m_materialMap.ContainsKey(name);
	}

    /// <summary>
	/// マテリアル取得処理
	/// </summary>
   	public Material getMaterial(string name, bool re, bool depth, bool add)
	{
        // The flags are checked in priority order add, then not depth, then re: add=true with
        // depth=false returns the additive material, and re matters only when add is false and
        // depth is true. On a cache miss the template is cloned, its mainTexture is set from
        // ValteRioTextureManager.getTexture, which loads the texture on first use, and the clone
        // is cached under the name.
        if (add)
        {
	        Material material = null;
			m_materialMapAdd.TryGetValue(name, out material);

            if (material == null)
            {
				Material re_material = null;
                re_material           = new Material(m_materialAdd);
                re_material.mainTexture = ValteRioTextureManager.getTexture(name);
                m_materialMapAdd.Add(name, re_material);
                return re_material;
            }
			return material;
        }

        if (!depth)
        {
	        Material material = null;
			m_materialMapNoDepth.TryGetValue(name, out material);

            if (material == null)
            {
                Material re_material = null;
                re_material              = new Material(m_materialNoDepth);
                re_material.mainTexture  = ValteRioTextureManager.getTexture(name);
                m_materialMapNoDepth.Add(name, re_material);
                return re_material;
            }
			return material;
        }

		if (re)
		{
	        Material material            = null;
			m_materialMapReverse.TryGetValue(name, out material);

            if (material == null)
            {
                Material re_material     = null;
                re_material              = new Material(m_materialReverse);
                re_material.mainTexture  = ValteRioTextureManager.getTexture(name);
                m_materialMapReverse.Add(name, re_material);
                return re_material;
            }
			return material;

		}
		else
		{
			Material material = null;
			m_materialMap.TryGetValue(name, out material);

			if (material == null)
			{
				Material re_material = null;
				re_material = new Material(m_materialBase);
				re_material.mainTexture = ValteRioTextureManager.getTexture(name);
				m_materialMap.Add(name, re_material);
				return re_material;
			}
			return material;
        }
	}

    /// <summary>
	/// テキスト用マテリアル取得処理
	/// </summary>
	public Material getTextMaterial(string name, bool re, bool depth, bool add)
	{
		// Uses the same no-depth, reverse and normal dictionaries as getMaterial, keyed only by
		// name, so for a given name whichever of the two methods runs first decides whether the
		// cached material comes from a sprite or a text template.
		if (!depth)
		{
	        Material material = null;
			m_materialMapNoDepth.TryGetValue(name, out material);

            if (material == null)
            {
                Material re_material = null;
                re_material              = new Material(m_materialTextNoDepth);
                re_material.mainTexture  = ValteRioTextureManager.getTexture(name);
                m_materialMapNoDepth.Add(name, re_material);
                return re_material;
            }
			return material;
        }

		if (re)
		{
	        Material material            = null;
			m_materialMapReverse.TryGetValue(name, out material);

            if (material == null)
            {
                Material re_material     = null;
                re_material              = new Material(m_materialTextReverse);
                re_material.mainTexture  = ValteRioTextureManager.getTexture(name);
                m_materialMapReverse.Add(name, re_material);
                return re_material;
            }
			return material;

		}
		else
		{
			Material material = null;
			m_materialMap.TryGetValue(name, out material);

			if (material == null)
			{
				Material re_material = null;
				re_material = new Material(m_materialTextBase);
				re_material.mainTexture = ValteRioTextureManager.getTexture(name);
				m_materialMap.Add(name, re_material);
				return re_material;
			}
			return material;
        }
	}

	/// <summary>
	/// 透過用マテリアル取得処理
	/// </summary>
	public Material getNoDepthMaterial()
	{
		return m_materialNoDepth;
	}

	/// <summary>
	/// マテリアル削除処理
	/// </summary>
	public void deleteMatrial(string name)
	{
        // TryGetValue sets material to null on a miss, so each check below sees only that map's
        // entry, not one found in an earlier map.
        Material material = null;
        m_materialMap.TryGetValue(name, out material);
        if (material != null)
        {
            UnityEngine.Object.DestroyObject(material);
        }
        m_materialMapReverse.TryGetValue(name, out material);
        if (material != null)
        {
            UnityEngine.Object.DestroyObject(material);
        }
        m_materialMapNoDepth.TryGetValue(name, out material);
        if (material != null)
        {
            UnityEngine.Object.DestroyObject(material);
        }
        m_materialMapAdd.TryGetValue(name, out material);
        if (material != null)
        {
            UnityEngine.Object.DestroyObject(material);
        }

        // Removal runs after destruction so each map loses its entry even when no material was
        // found; Remove on an absent key just returns false.
        m_materialMap.Remove(name);
        m_materialMap.Remove(name + "re");
        m_materialMap.Remove(name + "ad");
        m_materialMap.Remove(name + "de");

        m_materialMapReverse.Remove(name);
        m_materialMapNoDepth.Remove(name);
        m_materialMapAdd.Remove(name);
	}

	/// <summary>
	/// 全マテリアル削除処理
	/// </summary>
	public void allDeleteMaterial()
	{
        // Drops the cached references only; unlike deleteMatrial it does not destroy the
        // materials.
        m_materialMap.Clear();
        m_materialMapAdd.Clear();
        m_materialMapReverse.Clear();
        m_materialMapNoDepth.Clear();
	}

    /// <summary>
	/// 頂点登録
	/// </summary>
    public void addVertex(float x, float y, float z, float u, float v, float r, float g, float b, float a)
    {
        // Grows all three arrays together by 512 when full: the 513th vertex of a frame makes them
        // 1024 long, with the old entries copied to the front.
        if (m_drawBuffer.vertex_count >= m_drawBuffer.m_vertexs.Length)
        {
            Vector3[] vertexs2 = new Vector3[m_drawBuffer.m_vertexs.Length  + 512];
            Vector2[] uvs2     = new Vector2[m_drawBuffer.m_uvs.Length      + 512];
            Color[] colors2    = new Color[m_drawBuffer.m_colors.Length    + 512];
            m_drawBuffer.m_vertexs.CopyTo(vertexs2, 0);
            m_drawBuffer.m_uvs.CopyTo(uvs2, 0);
            m_drawBuffer.m_colors.CopyTo(colors2, 0);
            m_drawBuffer.m_vertexs       = vertexs2;
            m_drawBuffer.m_uvs           = uvs2;
            m_drawBuffer.m_colors        = colors2;
        }

		m_drawBuffer.m_vertexs[m_drawBuffer.vertex_count].Set(x, y, z);
        m_drawBuffer.m_uvs[m_drawBuffer.vertex_count].Set(u, v);
        m_drawBuffer.m_colors[m_drawBuffer.vertex_count].r = r;
        m_drawBuffer.m_colors[m_drawBuffer.vertex_count].g = g;
        m_drawBuffer.m_colors[m_drawBuffer.vertex_count].b = b;
        m_drawBuffer.m_colors[m_drawBuffer.vertex_count].a = a;		
        // vertex_count is both the next free slot and the number of vertices added since reset;
        // addIndexAndMaterial reads it to locate the vertices just added.
        m_drawBuffer.vertex_count++;
    }

    /// <summary>
	/// インデックスとマテリアルを登録
	/// </summary>
    public void addIndexAndMaterial(Material m, int num, params int[] index)
    {
        // num is how many vertices the caller has just added, so indices are local to them: after
        // a quad's four vertices bring vertex_count to 8, num 4 gives offset 4 and indices
        // 0,1,2,0,2,3 are stored as 4,5,6,4,6,7. MAX keeps the offset at 0 when num exceeds
        // vertex_count.
        int offset = ValteRio.Math.Common.MAX(0, m_drawBuffer.vertex_count - num);
        // Materials are compared by GetHashCode and a run splits only when the material changes
        // between calls: drawing with A, A, B, A gives three runs (A, B, A), each drawn with its
        // own SetPass.
        if (m_drawBuffer.code == 0)
        {
            m_drawBuffer.currentMaterial                         = m;
            m_drawBuffer.m_materials[m_drawBuffer.material_count]    = m;
            m_drawBuffer.code                                    = m.GetHashCode();
        }
        else if (m_drawBuffer.currentMaterial.GetHashCode() != m.GetHashCode())
        {
            m_drawBuffer.currentMaterial = m;
            m_drawBuffer.material_count++;
            m_drawBuffer.m_materials[m_drawBuffer.material_count] = m;
        }

        // Creates the index list and counter for a run the first time that run number is reached;
        // later frames reuse them.
        if (m_drawBuffer.material_count >= m_drawBuffer.m_indexs.Count)
        {
			m_drawBuffer.m_indexs.Add(new List<int>(128));
			m_drawBuffer.m_indexsCount.Add(0);
        }

		// Adds 128 zero slots once per call when the pending indices would reach the list's end,
		// which covers any call of up to 128 indices.
		if (index.Length + m_drawBuffer.m_indexsCount[m_drawBuffer.material_count] >= m_drawBuffer.m_indexs[m_drawBuffer.material_count].Count)
		{
			for (int ii = 0; ii < 128; ii++)
			{
				m_drawBuffer.m_indexs[m_drawBuffer.material_count].Add(0);
			}
		}

        foreach (int i in index)
        {
            m_drawBuffer.m_indexs[m_drawBuffer.material_count][m_drawBuffer.m_indexsCount[m_drawBuffer.material_count]++] = offset + i;
        }
    }

    /// <summary>
	/// GL開始
	/// </summary>
    public void GLBegin()
    {
        // スプライトレンダリング開始
        GL.PushMatrix();
        // Orthographic projection in pixels with top set to 0 and bottom to WINDOW_HEIGHT, so y
        // grows downward from the top-left corner; depth runs from -100 to 1000.
        GL.LoadProjectionMatrix(Matrix4x4.Ortho(0, ValteRioSceneManager.WINDOW_WIDTH, ValteRioSceneManager.WINDOW_HEIGHT, 0, -100, 1000));

    }

    /// <summary>
	/// GL終了
	/// </summary>
    public void GLEnd()
	{
        // Calls GL.End only when m_currentMaterial records an open begin, then pops the matrix
        // pushed by GLBegin, so the two must be called in pairs.
        if (m_currentMaterial != null)
        {
            GL.End();
			m_currentMaterial = null;
        }
        GL.PopMatrix();
	}

	public void exit()
	{
		sprite_thread.end();
	}

    /// <summary>
	/// ポストレンダリング時に呼ばれる処理
	/// </summary>
   	public void OnPostRender()
	{
		/*
		 * 描画スレッドの交差のため、描画が行われようとするときにはスレッド描画を待つ
		 */
		sprite_thread.wait();

		GL.Clear(true, true, new Color(0,0,0,0));

		// スプライトレンダリング開始
        GL.PushMatrix();
        // Unlike GLBegin, this pass uses the scene camera's own projection matrix, so vertex
        // coordinates are read in that camera's space.
        GL.LoadProjectionMatrix(ValteRioSceneManager.getCameraObject().projectionMatrix);
        for (int ii = 0; ii < m_drawBuffer.m_indexs.Count; ii++)
        {
            // Runs left from an earlier frame keep their lists but have count 0 after reset, so
            // they are skipped.
            if (m_drawBuffer.m_indexsCount[ii] <= 0)
            {
                continue;
            }
            // The pass is set before GL.Begin, as Unity requires for immediate-mode drawing.
            m_drawBuffer.m_materials[ii].SetPass(0);
            // Each three consecutive indices of a run form one triangle.
            GL.Begin(GL.TRIANGLES);
            int index_count = 0;
            // The list is read from its start, including padding slots past the used count, so
            // index_count bounds how far the loop goes.
            foreach (int index in m_drawBuffer.m_indexs[ii])
            {
                if (index_count > m_drawBuffer.m_indexsCount[ii])
                {
                    break;
                }

                if (m_drawBuffer.m_vertexs.Length <= index)
                {
                    continue;
                }

                GL.TexCoord2(m_drawBuffer.m_uvs[index].x, m_drawBuffer.m_uvs[index].y);
                GL.Color(m_drawBuffer.m_colors[index]);
                GL.Vertex(m_drawBuffer.m_vertexs[index]);
                index_count++;
            }
            GL.End();
        }
        GL.PopMatrix();
    }
}
