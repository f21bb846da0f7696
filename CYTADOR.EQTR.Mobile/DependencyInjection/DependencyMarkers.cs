namespace CYTADOR.EQTR.DependencyInjection
{
    /// <summary>
    /// Marks a class that MauiProgram registers as transient against each interface it implements.
    /// </summary>
    public interface ITransientDependency
    {
    }

    /// <summary>
    /// Marks a class that MauiProgram registers as a singleton against each interface it implements.
    /// </summary>
    public interface ISingletonDependency
    {
    }
}
