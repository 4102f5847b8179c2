/// <summary>
/// Exposes a current value through Get and lets callers register observers for that value.
/// </summary>
public interface IObservable<T>{
	T Get();
	void addObserver(System.Action<T> act);
}
