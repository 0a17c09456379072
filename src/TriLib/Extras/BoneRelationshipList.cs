using System.Collections;
using System.Collections.Generic;

namespace TriLib.Extras
{
    /// <summary>
    /// Describes a relationship between a humanoid avatar bone and another skeleton bone.
    /// </summary>
    [System.Serializable]
    public class BoneRelationshipList : IEnumerable<BoneRelationship> //Used to store and order bone relationship metadata on the editor Inspector
    {
        /// <summary>
        /// Inner relationships list.
        /// </summary>
        private readonly List<BoneRelationship> _relationships;

        /// <summary>
        /// Initializes a new instance of the <see cref="BoneRelationshipList"/> class.
        /// </summary>
        public BoneRelationshipList()
        {
            // The list starts empty, so enumerating a fresh instance yields nothing rather than
            // failing.
            _relationships = new List<BoneRelationship>();
        }

        /// <summary>
        /// Adds the specified relationship.
        /// </summary>
        /// <param name="humanBone">The humanoid avatar bone.</param>
        /// <param name="boneName">The external skeleton bone.</param>
        public void Add(string humanBone, string boneName, bool optional)
        {
            // Entries keep insertion order and duplicates are not rejected, so the same human bone
            // can appear more than once.
            _relationships.Add(new BoneRelationship(humanBone, boneName, optional));
        }

        /// <summary>
        /// Returns an <see cref="IEnumerator"/> for this instance.
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/> object which can be used to iterate this instance.</returns>
        public IEnumerator<BoneRelationship> GetEnumerator()
        {
            // Enumerates the inner list directly; changing the list during a foreach over this
            // instance throws.
            return _relationships.GetEnumerator();
        }

        /// <summary>
        /// The non-generic enumerator forwards to the generic one so both iterate the same list.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
