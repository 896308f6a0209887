/*
 * Holds one constructor argument as a name and a value; GetWithParameters turns each one into a
 * Ninject ConstructorArgument, which is matched to the resolved type's constructor parameter by
 * this name.
 */
namespace IoC
{
    public class Parameter
    {
        #region Constructors

        public Parameter(string parameterName, object parameterValue)
        {
            ParameterName = parameterName;
            ParameterValue = parameterValue;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Имя параметра.
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        ///     Значение параметра.
        /// </summary>
        public object ParameterValue { get; set; }

        #endregion
    }
}
