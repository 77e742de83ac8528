/// <summary>
/// 일반 클래스의 인스턴스 하나
/// </summary>
public class Singleton<T> where T : new()
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new T();
			}
			return _instance;
		}
	}
}
