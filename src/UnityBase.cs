using UnityEngine;

/// <summary>
/// The Task overloads pass only the method name, so the method must belong to this object.
/// </summary>
public class UnityBase : MonoBehaviour {
    public delegate void Task();

	  public  void Invoke(Task task, float delay)
    {
        Invoke(task.Method.Name, delay);
    }

    /// <summary>
    /// The interval is both the first delay and the repeat interval.
    /// </summary>
    public void InvokeRepeating(Task task, float interval)
    {
        InvokeRepeating(task.Method.Name, interval, interval);
    }


    public bool IsInvoking(Task task)
    {
        return  IsInvoking(task.Method.Name);
    }

    public void CancelInvoke(Task task)
    {
        base.CancelInvoke(task.Method.Name);
    }
}
