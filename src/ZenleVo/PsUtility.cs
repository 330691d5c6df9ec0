using System;
using System.Collections.Generic;

namespace ZenleVo{
	public static class PsUtility{

		/// <summary>
		/// fromからtoまで
		/// </summary>
		/// <returns>The to.</returns>
		/// <param name="from">From.</param>
		/// <param name="to">To.</param>
		public static IEnumerable<int> FromTo(int from,int to)
		{
			// Both ends are included; from 5 to 3 gives 5, 4, 3, and from == to gives a single
			// value.
			if(from<to)
			{
				for(int i=from;i<=to;i++)
				{ yield return i;}
			}
			else
			{
				for(int i=from;i>=to;i--)
				{yield return i;}
			}
		}

		/// <summary>
		/// ソート済みのList<T>に二分探索でitemを挿入する
		/// </summary>
		/// <param name="src">Source.</param>
		/// <param name="item">Item.</param>
		/// <param name="comp">Comp.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static List<T> InsertSort<T>(this List<T> src,T item,Func<T,T,int> comp)
		{
			if(src.Count==0)
			{
				src.Add(item);
				return src;
			}

			// The list must be ordered so that comp(element, item) is positive before item's
			// place; res<0 searches left, so under an ascending comp the list runs descending.
			int pos=0;
			int min=0;
			int max=src.Count;
			while(max>min)
			{
				pos=min+(max-min)/2;
				int res=comp(src[pos],item);
				//中央値と取ってみた値が一致
				if(res==0)
				{
					// An equal element was found; item goes before it at pos.
					break;
				}
				else if(res<0)
				{
					max=pos;
				}
				else
				{
					min=pos+1;
					// pos follows min so that when the loop ends, pos is the insertion point after
					// the last greater element.
					pos=pos+1;
				}
			}

			// The list is changed in place and the same instance is returned.
			src.Insert(pos,item);
			return src;
		}


		/// <summary>
		/// ２つのコレクションのマージを行う 
		/// </summary>
		/// <returns>The merge.</returns>
		/// <param name="src1">Source1.</param>
		/// <param name="src">Source.</param>
		/// <param name="comp">Comp.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static IEnumerable<T> Merge<T>(this IEnumerable<T> src1,IEnumerable<T> src,Func<T,T,int> comp)
		{
			var itr1=src1.GetEnumerator();
			var itr2=src.GetEnumerator();
			var b1=itr1.MoveNext();
			var b2=itr2.MoveNext();
			//src1が空 or srcが空
			if(!b1||!b2)
			{
				//src1有り
				if(b1)
				{
					do
					{
						yield return itr1.Current;
					}while(itr1.MoveNext());
				}
				else if(b2)//src2有り
				{
					do
					{
						yield return itr2.Current;
					}while(itr2.MoveNext());
				}
				yield break;
			}
			var d1=itr1.Current;
			var d2=itr2.Current;
			for(;;)
			{
				//d1 > d2はd2 > d1になるまで回さない
				if(comp(d1,d2)>0)// d1 > d2
				{
					yield return d1;//d1は搾り出すが
					if(!itr1.MoveNext())//itr1はここで打ち止め
					{
						// d2 was read but not yet emitted, so it must be yielded before the rest
						// of itr2.
						yield return d2;//d2も搾り出しつつ、後はd1とd2の順番じゃないから吐くだけ
						while(itr2.MoveNext())
						{
							yield return itr2.Current;
						}
						yield break;
					}
					else//取った    
					{
						d1=itr1.Current;//再設定
					}
				}
				else//d1 <= d2
				{
					yield return d2;//d2は搾り出すが
					if(!itr2.MoveNext())//itr2はここで打ち止め
					{
						// d1 was read but not yet emitted, so it must be yielded before the rest
						// of itr1.
						yield return d1;//d1も搾り出しつつ、後はd1とd2の順番じゃないから吐くだけ
						while(itr1.MoveNext())
						{
							yield return itr1.Current;
						}
						yield break;
					}
					else
					{
						d2=itr2.Current;//再設定
					}
				}
			}
		}

		/// <summary>
		///   値範囲クランプ
		/// </summary>
		///<param name="org">元の比較値</param> 
		///<param name="min">最低値</param> 
		///<param name="max">最高値</param> 
		///<return>クランプ結果</return> 
		public static T Clamp<T>(this T org, T min, T max) where T : IComparable {
			// min is checked first, so with min > max the result is min whenever org < min.
			if (org.CompareTo(min) < 0) return min;
			if (org.CompareTo(max) > 0) return max;
				return org;
		}
	}
}
