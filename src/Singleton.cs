/*
 * Creates one T lazily via Activator on first Instance access, allowing a non-public constructor.
 */
using System;

public class Singleton<T> where T:class{

	private static T instance;
	private static readonly object _lock=new object();
	public static T Instance{
		get{
			if(_lock!=null&&instance==null)
			{
				instance=(T)Activator.CreateInstance(typeof(T),true);
			}
			return instance;
		}
	}
}
