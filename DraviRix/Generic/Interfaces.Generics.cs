namespace DraviRix.Generic
{

  /// <summary>
  /// Interface Definition owners of a data queue may implement to interact with a 'real' data source
  /// </summary>
  public interface IExpectedAnswerProvider
  {
    /// <summary>
    /// Lets the queue owner be given the source it asks for its next values.
    /// </summary>
    void SetProvider(IExpectedAnswer expectedAnswerProvider);
  }

  /// <summary>
  /// Interface Definition for a class that acts as a data source.
  /// </summary>
  public interface IExpectedAnswer
  {
    /// <summary>
    /// Each call returns the next value from the source.
    /// </summary>
    string GetNextValue();
  }
}
