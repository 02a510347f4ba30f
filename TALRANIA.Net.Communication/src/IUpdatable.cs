namespace TALRANIA.Net.Communication
{
    /// <summary>
    /// A row that takes the values of a newer copy of itself.
    /// </summary>
    public interface IUpdatable<T>
    {
        void UpdateData(T newData, bool suppressNotify = false);
    }
}
