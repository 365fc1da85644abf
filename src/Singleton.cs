using System;

public class Singleton<T> where T:class{

	private static T Initia;
	private static readonly object _lock=new object();
	public static T Instance{
		get{
			if(_lock!=null&&Initia==null)
			{
				// The true flag lets it build types with non-public constructors.
				Initia=(T)Activator.CreateInstance(typeof(T),true);
			}
			return Initia;
		}
	}
}
