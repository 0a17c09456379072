using System;
using System.Collections.Generic;
using strange.framework.api;
using strange.framework.impl;

namespace strange.framework.impl
{
	public class SemiBinding : ISemiBinding
	{
        /// <summary>
        /// Storage for the actual objectValue value
        /// </summary>
        protected object[] objectValue;

        /// <summary>
        /// Determines how many values may be associated with the value object.
        /// </summary>   
		public Enum constraint {get; set;}
		
        /// <summary>
        /// If multiple cross values are allowed, this marker will restrict
        /// the addition of non-unique values...but only within the 
        /// items of a single cross type
        ///   eg NAME{"Fred","Wilma","Wilma"} will not occur, but
        ///   NAME{"Fred","Wilma"},ID{"Fred","Wilma"} can occur if uniqueValues is true
        ///      -or-
        ///   NAME{"Wilma"},CONTEXT{CrossContextMain,CrossContextSub,CrossContextMain} can occur if uniqueValues is false
        /// </summary>      		
     	public bool uniqueValues {get;set;}
     
		/// <summary>
		/// Defaults to a single value with uniqueness checks on.
		/// </summary>
		public SemiBinding()
		{
			this.constraint = BindingConstraintType.ONE;
			this.uniqueValues=true;
		}

        #region IManagedList implementation

        /// <inheritdoc />
        public IManagedList Add(object o)
        {
            // Under ONE every Add replaces the single slot, so the last value wins. The first Add
            // under any constraint also creates a one-slot array.
            if (objectValue == null || (BindingConstraintType)constraint == BindingConstraintType.ONE)           //IMPORTANT: We need to initialise this return value, even if it is a single object
                objectValue = new object[1];                    //We do it as an array to make the code easier to manage.
            else
            {
                if (uniqueValues)
                {
                    var len = objectValue.Length;
                    for (var a = 0; a < len; a++)
                    {
                        var item = objectValue[a];
                        // Duplicates are detected with Equals on the stored item, and a duplicate
                        // returns without changing anything.
                        if (item.Equals(o))
                            return this;                            //Value already exists in this Key. Check for uniqueness is turned on, so ignore
                    }
                }

                //This is a new value, so increment the array size and load the new value in.
                object[] temp = objectValue;
                int newLen = temp.Length;
                // The array grows by exactly one per accepted value. The new value always lands in
                // the last slot.
                objectValue = new object[newLen + 1];
                temp.CopyTo(objectValue, 0);
            }
            objectValue[objectValue.Length - 1] = o;
            return this;
        }

        /// <inheritdoc />
        public IManagedList Add(object[] list)
        {
            foreach (object o in list)
                Add(o);
            return this;
        }

        /// <inheritdoc />
        public IManagedList Remove(object o)
        {
            // Comparing o with the whole array clears everything when o is that array. A null o
            // throws here.
            if (o.Equals(objectValue) || objectValue == null)
            {
                objectValue = null;
                return this;
            }
            var len = objectValue.Length;
            for (var a = 0; a < len; a++)
            {
                var item = objectValue[a];
                // Only the first matching entry is removed.
                if (o.Equals(item))
                {
                    spliceValueAt(a);
                    return this;
                }
            }
            return this;
        }

        /// <inheritdoc />
        public IManagedList Remove(object[] list)
        {
            foreach (object o in list)
                Remove(o);
            return this;
        }

        /// <inheritdoc />
        public virtual object value
        {
            get
            {
                // Under ONE this returns the single value or null. Otherwise it returns the whole
                // array, which is null when empty.
                if (constraint.Equals(BindingConstraintType.ONE))
                    return objectValue == null ? null : objectValue[0];
                return objectValue;
            }
        }

        /// <summary>
        /// Removes one slot. Once splicePos is passed, padder shifts each later item down by one.
        /// Example: [a,b,c] with splicePos 1 gives [a,c]. Removing the last item leaves null, not
        /// an empty array.
        /// </summary>
        protected void spliceValueAt(int splicePos)
        {
            object[] temp = new object[objectValue.Length - 1];
            int padder = 0;
            int len = objectValue.Length;
            for (int a = 0; a < len; a++)
            {
                if (a == splicePos)
                    padder = -1;
                else
                {
                    temp[a + padder] = objectValue[a];
                }
            }
            objectValue = temp.Length == 0 ? null : temp;
        }

        #endregion
	}
}
