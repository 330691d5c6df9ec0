using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace TeltaVex {
	public static class TeltaVexExtension{
		/// <summary>
		/// 要素の数がcount未満の場合、makeで得た型Tのデフォルト値で埋める.
		/// </summary>
		/// <param name="t">T.</param>
		/// <param name="count">件数</param>
		/// <param name="make">Make.</param>
		/// <typeparam name="T">型T</typeparam>
		public static IEnumerable<T> TakeCount<T>(this IEnumerable<T> t,int count,Func<T> make)
		{
			// Elements past count are never read; a shorter source is padded with make() results,
			// e.g. [1,2] with count 4 gives 1, 2, make(), make().
			var e=t.GetEnumerator();
			int current=0;
			for(current=0;current<count;current+=1)
			{
				if(e.MoveNext())
					yield return e.Current;
				else
					break;
			}
			// Runs only when the source ran out early; make() is called again for each padded
			// slot.
			while(current<count)
			{
				yield return make();
				current+=1;
			}
			yield break;
		}

		/// <summary>
		/// countに満たない部分を型のデフォルト値で埋める.
		/// </summary>
		/// <param name="t">T.</param>
		/// <param name="count">件数</param>
		/// <typeparam name="T">型T</typeparam>
		public static IEnumerable<T> TakeCount<T>(this IEnumerable<T> t,int count)
		{
			return TakeCount(t,count,()=>default(T));
		}

		/// <summary>
		/// countの大きさで分割する.countに満たないリストは出力されない
		/// </summary>
		/// <returns>The pack.</returns>
		/// <param name="t">T.</param>
		/// <param name="count">幅</param>
		/// <typeparam name="T">型T</typeparam>
		public static IEnumerable<List<T>> Pack<T>(this IEnumerable<T> t,int count)
		{
			// This is an iterator, so the exception is thrown on the first MoveNext, not at the
			// call.
			if(count<=0)
			{throw new ArgumentException("count > 0");}

			var e=t.GetEnumerator();
			while(true)
			{
				var l=new List<T>();
				for(int i=0;i<count;i+=1)
				{
					//要素はなくなったorcountの大きさになった
					if(e.MoveNext())
						l.Add(e.Current);
					else
						break;
				}
				// A short tail is dropped, e.g. 7 items with count 3 give two lists and lose the
				// 7th item.
				if(l.Count==count)
					yield return l;
				else
					break;
			}
		}

		/// <summary>
		/// a=zip(b,c) 「要素の短いほうにあわせて」「2つの型t1,t2から型t3」に変換する
		/// b=toList(a.map(x => x.Item1)),c=toList(a.map(x => x.Item2))の逆操作
		/// </summary>
		/// <returns>The zip.</returns>
		/// <param name="t1">T 1.</param>
		/// <param name="t2">T 2.</param>
		/// <param name="func"> T1 V1, T2 V2 => T3</param>
		/// <typeparam name="T1">型T1</typeparam>
		/// <typeparam name="T2">型T2</typeparam>
		/// <typeparam name="T3">型T3</typeparam>
		public static IEnumerable<T3> Zip<T1,T2,T3>(this IEnumerable<T1> t1,IEnumerable<T2> t2,Func<T1,T2,T3> func)
		{
			var tt1=t1.GetEnumerator();
			var tt2=t2.GetEnumerator();
			// t1 is advanced before t2 is checked, so when t2 ends first one extra t1 element has
			// already been pulled.
			while(tt1.MoveNext() && tt2.MoveNext())
			{
				var v1=tt1.Current;
				var v2=tt2.Current;
				yield return func(v1,v2);
			}
		}

		/// <summary>
		/// Zip操作の3要素版
		/// </summary>
		/// <returns>The zip.</returns>
		/// <param name="t1">T1.</param>
		/// <param name="t2">T2</param>
		/// <param name="t3">T3</param>
		/// <param name="func">T1,T2,T3 => T4</param>
		/// <typeparam name="T1">型1.</typeparam>
		/// <typeparam name="T2">型2.</typeparam>
		/// <typeparam name="T3">型3.</typeparam>
		/// <typeparam name="T4">型4.</typeparam>
		public static IEnumerable<T4> Zip<T1,T2,T3,T4>(this IEnumerable<T1> t1,IEnumerable<T2> t2,IEnumerable<T3> t3,Func<T1,T2,T3,T4> func)
		{
			var tt1=t1.GetEnumerator();
			var tt2=t2.GetEnumerator();
			var tt3=t3.GetEnumerator();
			while(tt1.MoveNext() && tt2.MoveNext() && tt3.MoveNext())
			{
				var v1=tt1.Current;
				var v2=tt2.Current;
				var v3=tt3.Current;
				yield return func(v1,v2,v3);
			}
		}

		//t2最小の要素を選択
		public static T1 GetMin<T1,T2>(this IEnumerable<T1> t1,Func<T1,T2> func) where T2:IComparable
		{
			var tt1=t1.GetEnumerator();
			// An empty source returns default(T1), which can't be told apart from a real default
			// element.
			if(!tt1.MoveNext())
			{
				return default(T1);
			}
			var res=tt1.Current;
			var resVal=func(res);

			while(tt1.MoveNext())
			{
				var temp=tt1.Current;
				var tmpVal=func(temp);
				// A strict comparison keeps the earliest element when several share the minimum.
				if(tmpVal.CompareTo(resVal)<0)
				{
					res=temp;
					resVal=tmpVal;
				}
			}

			return res;
		}

		//t2最大の要素を選択
		public static T1 GetMax<T1,T2>(this IEnumerable<T1> t1,Func<T1,T2> func) where T2:IComparable
		{
			var tt1=t1.GetEnumerator();
			if(!tt1.MoveNext())
			{
				return default(T1);
			}
			var res=tt1.Current;
			var resVal=func(res);

			while(tt1.MoveNext())
			{
				var temp=tt1.Current;
				var tmpVal=func(temp);
				// A strict comparison keeps the earliest element when several share the maximum.
				if(tmpVal.CompareTo(resVal)>0)
				{
					res=temp;
					resVal=tmpVal;
				}
			}

			return res;
		}

		//インデックス付き
		public class IndexedObj<T1>{ public IndexedObj(T1 data,int idx){ i=idx;d=data;} public int i{get;set;} public T1 d{get;set;}}
		/// <summary>
		/// オブジェクトにインデックスをつける
		/// </summary>
		/// <returns>The indexed objects.</returns>
		/// <param name="src">Source.</param>
		public static IEnumerable<IndexedObj<T1>> Enumerate<T1>(this IEnumerable<T1> src,int start=0)
		{
			// Indices start at start, e.g. start 1 numbers the elements 1, 2, 3.
			return src.Select((v,i)=> new IndexedObj<T1>(v,start+i));
		}

		public static int FirstIndex<T1>(this IEnumerable<T1> src,Func<T1,bool> predicate)
		{
			// On an empty source, DefaultIfEmpty supplies one row with idx -1, so the result is -1
			// even if predicate accepts default(T1).
			var found=src.
				Select((data,idx) => new{data=data,idx=idx}).
				DefaultIfEmpty(new{data=default(T1),idx=-1}).
				FirstOrDefault(v=>predicate(v.data));
			// With no match, FirstOrDefault gives null for the anonymous type, and that maps to
			// -1.
			return (found==null)?-1:found.idx;
		}

		/// <summary>
		/// IEnumerable<T> を T型の配列に変換する
		/// </summary>
		/// <returns>The array of.</returns>
		/// <param name="src">Source.</param>
		/// <param name="type">Type.</param>
		/// <typeparam name="T1">The 1st type parameter.</typeparam>
		public static Array ToArrayOf<T1>(this IEnumerable<T1> src,Type type)
		{
			var list=src.ToList();
			int l=list.Count;
			// SetValue throws if an element can't be stored as type; the source is listed once
			// first so its length is known.
			Array arr=Array.CreateInstance(type, l);
			for(int i=0;i<l; i+=1)
			{
				arr.SetValue(list[i], i);
			}
			return arr;
		}

		/// <summary>
		/// 拡張メソッド化されたforeach
		/// </summary>
		/// <param name="t1">コレクション</param>
		/// <param name="act">TSrc一件に対して行う操作</param>
		/// <typeparam name="TSrc">コレクションの型</typeparam>
		public static void ForEach<TSrc>(this IEnumerable<TSrc> t1,Action<TSrc> act)
		{
			foreach(var v in t1)
			{
				act(v);
			}
		}

		//インデックス付き
		public static void ForEach<TSrc>(this IEnumerable<TSrc> t1,Action<TSrc,int> act)
		{
			int i=0;
			foreach(var v in t1)
			{
				// The index counts from 0 in enumeration order.
				act(v,i);
				i+=1;
			}
		}

		//引数付き
		public static void ForEach<TSrc,TArg>(this IEnumerable<TSrc> t1,Action<TSrc,TArg> act,TArg arg)
		{
			foreach(var v in t1)
			{
				act(v,arg);
			}
		}

		//引数付き
		public static void ForEach<TSrc,TArg1,TArg2>(this IEnumerable<TSrc> t1,Action<TSrc,TArg1,TArg2> act,TArg1 arg1,TArg2 arg2)
		{
			foreach(var v in t1)
			{
				act(v,arg1,arg2);
			}
		}

		//引数付き
		public static void ForEach<TSrc,TArg1,TArg2,TArg3>(this IEnumerable<TSrc> t1,Action<TSrc,TArg1,TArg2,TArg3> act,TArg1 arg1,TArg2 arg2,TArg3 arg3)
		{
			foreach(var v in t1)
			{
				act(v,arg1,arg2,arg3);
			}
		}
	}
}
