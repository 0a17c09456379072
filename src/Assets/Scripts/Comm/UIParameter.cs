/*
 * Serializable carrier classes, each pairing two snapshots of one detail type with a live object
 * reference and a target ID, plus a small registration record. Only snapshots, IDs and strings are
 * serialized; the object references are left out.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
	[System.Serializable]
	public class UIWallParameter : BaseParameter
	{
		public UIWallParaDetile PreData;
		public UIWallParaDetile CurrentData;
		/// <summary>
		/// Skipped by serialization, so a deserialized copy holds null here while TargetID and both
		/// snapshots are kept.
		/// </summary>
		[System.NonSerialized]
		public Wall Wall;
	    public int TargetID;
	}  

	[System.Serializable]
	public class UILeafInLeafParameter : BaseParameter
	{
	    public LeafInLeafUIParameter PreData;
	    public LeafInLeafUIParameter CurrentData;
	    [System.NonSerialized]
	    public LeafInLeaf LeafInLeaf;
	    public int TargetID;
	}

	[System.Serializable]
	public class UIDoubleLeafParameter : BaseParameter
	{
	    public DoubleLeafUIParameter PreData;
	    public DoubleLeafUIParameter CurrentData;
	    [System.NonSerialized]
	    public DoubleLeaf DoubleLeaf;
	    public int TargetID;
	}

	[System.Serializable]
	public class UIBaseSashParameter : BaseParameter
	{
	    public UIBaseSashParaDetile PreData;
	    public UIBaseSashParaDetile CurrentData;
	    [System.NonSerialized]
	    public BaseSash BaseSash;
	    public int TargetID;
	}

	[System.Serializable]
	public class UIFoldLeafParameter : BaseParameter
	{
	    public UIFoldLeafParaDetile PreData;
	    public UIFoldLeafParaDetile CurrentData;
	    [System.NonSerialized]
	    public FoldLeaf FoldLeaf;
	    public int TargetID;
	}


    [System.Serializable]
    public class RegisterData
    {
        public string id;
        /// <summary>
        /// Excluded from serialization, unlike id and wincc_path, so it is null after a round trip
        /// and must be set in code.
        /// </summary>
        [System.NonSerialized]
        public string wincc_url;
        public string wincc_path;
    }

}
