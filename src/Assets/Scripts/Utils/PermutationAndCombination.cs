/*
 * Generic helpers that list every combination or permutation of an array's elements, each as a new
 * array. Combinations come from a recursive walk that fills an index array from its last slot down
 * and copies out one array for each complete choice. Permutations come from swapping each element
 * into the front position in turn, recursing on the rest and swapping back. The input is therefore
 * reordered during the run but restored at the end. GetPermutation(t, n) joins the two by
 * permuting each n-element combination.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// 排列组合算法
    /// </summary>
    /// <typeparam name="T">T 类型不限</typeparam>
    public class PermutationAndCombination<T>
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        public PermutationAndCombination()
        {
           
        }

        /// <summary>
        /// 交换方法
        /// </summary>
        /// <param name="a">待交换参数a</param>
        /// <param name="b">待交换参数b</param>
        public static void Swap(ref T a, ref T b)
        {
            T t = a;
            a = b;
            b = t;
        }

        /// <summary>
        /// 求组合
        /// </summary>
        /// <param name="t">数组</param>
        /// <param name="n">从数组中取n个变量</param>
        /// <param name="m">m = n - 1（ 为了便于理解，看成每次数组内比较的m个变量）</param>
        /// <param name="b">取值数组</param>
        /// <param name="M">取色数组内m个变量</param>
        private static void GetCombination(ref List<T[]> list, T[] t, int n, int m, int[] b, int M)
        {
            // Slot m-1 of b takes each index from n-1 down to m-1, which leaves m-1 smaller
            // indices for the lower slots, so each chosen index set is strictly increasing. For a
            // 4-element t with m = 2 the order is {2,3}, {1,3}, {0,3}, {1,2}, {0,2}, {0,1}.
            for (int i = n; i >= m; i--)
            {
                b[m - 1] = i - 1;
                if (m > 1)
                {
                    GetCombination(ref list, t, i - 1, m - 1, b, M);
                }
                else
                {
                    if (list == null)
                    {
                        list = new List<T[]>();
                    }
                    T[] temp = new T[M];
                    // b has length M, so each finished choice copies M elements.
                    for (int j = 0; j < b.Length; j++)
                    {
                        temp[j] = t[b[j]];
                    }
                    list.Add(temp);
                }
            }
        }

        /// <summary>
        /// 排序  
        /// </summary>
        /// <param name="t">引用的T数组（ref类型）</param>
        /// <param name="startIndex">起始游标</param>
        /// <param name="endIndex">结束游标</param>
        private static void GetPermutation(ref List<T[]> list, T[] t, int startIndex, int endIndex)
        {
            // A full arrangement is reached when one position remains. A copy is stored because t
            // keeps being swapped afterwards.
            if (startIndex == endIndex)
            {
                if (list == null)
                {
                    list = new List<T[]>();
                }
                T[] temp = new T[t.Length];
                t.CopyTo(temp, 0);
                list.Add(temp);
            }
            else
            {
                // When i equals startIndex the element is swapped with itself, so the unchanged
                // order comes first. [a,b,c] yields abc, acb, bac, bca, cba, cab.
                for (int i = startIndex; i <= endIndex; i++)
                {
                    PermutationAndCombination<T>.Swap(ref t[startIndex], ref t[i]);
                    GetPermutation(ref list, t, startIndex + 1, endIndex);
                    PermutationAndCombination<T>.Swap(ref t[startIndex], ref t[i]);
                }
            }
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="t">数组T</param>
        /// <param name="startIndex">起始游标</param>
        /// <param name="endIndex">结束游标</param>
        /// <returns>类型 泛型 T数组形成的List</returns>
        public static List<T[]> GetPermutation(T[] t, int startIndex, int endIndex)
        {
            // Only the range ends are checked. If startIndex is greater than endIndex, nothing is
            // produced and the list is empty. Elements outside the range stay in place in every
            // copy.
            if (startIndex < 0 || endIndex > t.Length - 1)
            {
                return null;
            }
            List<T[]> list = new List<T[]>();
            GetPermutation(ref list, t, startIndex, endIndex);
            return list;
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="t">数组T</param>
        /// <returns>类型 泛型 T数组形成的List</returns>
        public static List<T[]> GetPermutation(T[] t)
        {
            // An empty array gives the range (0, -1) and therefore an empty list.
            return GetPermutation(t, 0, t.Length - 1);
        }

        /// <summary>
        /// 组合后的排序
        /// </summary>
        /// <param name="t">数组T</param>
        /// <param name="n">从数组中取n个变量</param>
        /// <returns>类型 泛型 T数组形成的List</returns>
        public static List<T[]> GetPermutation(T[] t, int n)
        {
            // Taking 3 of 4 elements gives 4 combinations times 6 orders, or 24 arrays.
            if (n > t.Length)
            {
                return null;
            }
            List<T[]> list = new List<T[]>();
            List<T[]> temp = GetCombination(t, n);
            for (int i = 0; i < temp.Count; i++)
            {
                List<T[]> tempAll = new List<T[]>();
                // Each combination array is permuted in place and restored; the stored results are
                // copies.
                GetPermutation(ref tempAll, temp[i], 0, n - 1);
                list.AddRange(tempAll);
            }
            return list;
        }

        /// <summary>
        /// 求组合
        /// </summary>
        /// <param name="t">数组T</param>
        /// <param name="n">从数组中取n个变量</param>
        /// <returns>类型 泛型 T数组形成的List</returns>
        public static List<T[]> GetCombination(T[] t, int n)
        {
            // Returns null when n is larger than the length. n must be at least 1, because with 0
            // the helper writes b at index -1 and throws.
            if (t.Length < n)
            {
                return null;
            }
            int[] b = new int[n];//取值数组
            List<T[]> list = new List<T[]>();
            GetCombination(ref list, t, t.Length, n, b, n);
            return list;
        }
    }
}
