using System;
using System.Collections.Generic;
using Ninject;
using Ninject.Parameters;

namespace IoC
{
    /// <summary>
    /// Ninject-backed container. Each instance owns its own kernel, so two instances never see each
    /// other's bindings.
    /// </summary>
    public class NinjectDependencyInjection : IDependencyInjection
    {
        #region Variables

        /// <summary>
        ///     Ядро, содержащее привязки зависимостей.
        /// </summary>
        private readonly StandardKernel _kernel;

        #endregion

        #region Constructors

        /// <summary>
        ///     Создает экземпляр объекта, предоставляющего механизм инверсии зависимостей.
        /// </summary>
        public NinjectDependencyInjection()
        {
            // Every binding and singleton lives in this one kernel for the lifetime of this
            // object.
            _kernel = new StandardKernel();
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Получает объекта указанного типа из привязки зависимостей.
        /// </summary>
        /// <typeparam name="T">Тип создаваемого объекта.</typeparam>
        /// <returns>Экземпляр объекта указанного типа.</returns>
        public T Get<T>() => _kernel.Get<T>();

        /// <summary>
        ///     Получает объекта указанного именованного типа из привязки зависимостей.
        /// </summary>
        /// <typeparam name="T">Тип создаваемого объекта.</typeparam>
        /// <param name="name">Имя типа, указываемое при добавлении привязки, содержащей этот тип.</param>
        /// <returns>Экземпляр объекта указанного типа.</returns>
        public T Get<T>(string name) => _kernel.Get<T>(name);

        /// <summary>
        ///     Получает объекта с параметрами конструктора указанного типа из привязки зависимостей.
        /// </summary>
        /// <typeparam name="T">Тип создаваемого объекта.</typeparam>
        /// <param name="parameters">Имя конструктора и связанные с ними параметры, передаваемые в конструктор.</param>
        /// <returns>Экземпляр объекта указанного типа.</returns>
        public T GetWithParameters<T>(List<Parameter> parameters)
        {
            // Each Parameter becomes a Ninject ConstructorArgument, matched to the constructor by
            // parameter name. For example, ("path", "a.txt") supplies "a.txt" to a constructor
            // parameter named path. A null list throws at the loop; an empty list resolves as
            // plain Get<T>().
            var param = new List<IParameter>();
            foreach (var parameter in parameters)
                param.Add(new ConstructorArgument(parameter.ParameterName, parameter.ParameterValue));
            return _kernel.Get<T>(param.ToArray());
        }

        /// <summary>
        ///     Получает объекта указанного типа из привязки зависимостей.
        /// </summary>
        /// <param name="type">Тип, к которому необходимо привести вернувшийся тип.</param>
        /// <returns>Экземпляр объекта указанного типа.</returns>
        public object Get(Type type) => _kernel.Get(type);

        /// <summary>
        ///     Добавляет привязку типов в систему инициализации зависимостей.
        /// </summary>
        /// <param name="sourceTypes">Необходимые типы.</param>
        /// <param name="targetType">Тип реализации.</param>
        /// <param name="isSingleton">Указывает, является ли создаваемый объект одиночкой.</param>
        public void AddBinding(Type[] sourceTypes, Type targetType, bool isSingleton = false)
        {
            // All source types share a single binding. With singleton scope, resolving any of them
            // returns the same object.
            var binding = _kernel.Bind(sourceTypes).To(targetType);
            // Without this call Ninject uses transient scope and builds a new object on every
            // resolve.
            if (isSingleton)
                binding.InSingletonScope();
        }

        /// <summary>
        ///     Добавляет привязку типа в систему инициализации зависимостей.
        /// </summary>
        /// <param name="sourceType">Необходимый тип.</param>
        /// <param name="targetType">Тип реализации.</param>
        /// <param name="isSingleton">Указывает, является ли создаваемый объект одиночкой.</param>
        public void AddBinding(Type sourceType, Type targetType, bool isSingleton = false)
        {
            // If the same sourceType is bound twice without a name, Ninject treats the unnamed Get
            // as ambiguous and fails.
            var binding = _kernel.Bind(sourceType).To(targetType);
            if (isSingleton)
                binding.InSingletonScope();
        }

        /// <summary>
        ///     Добавляет привязку типа в систему инициализации зависимостей с обратным вызовом реализаци.
        /// </summary>
        /// <typeparam name="T">Тип, реализуемый фабричным методом.</typeparam>
        /// <param name="func">Метод создания объекта указанного типа.</param>
        /// <param name="isSingleton">Указывает, является ли создаваемый объект одиночкой.
        ///     <para>True - Да; False - Нет.</para>
        /// </param>
        public void AddBinding<T>(Func<T> func, bool isSingleton = false)
        {
            // The Ninject context is ignored and func is invoked on each resolve. In singleton
            // scope func runs once and its result is reused.
            var binding = _kernel.Bind<T>().ToMethod(t => func());
            if (isSingleton)
                binding.InSingletonScope();
        }

        /// <summary>
        ///     Добавляет именованную привязку типа в систему инициализации зависимостей.
        /// </summary>
        /// <param name="sourceType">Необходимый тип.</param>
        /// <param name="targetType">Тип реализации.</param>
        /// <param name="isSingleton">Указывает, является ли создаваемый объект одиночкой.
        ///     <para>True - Да; False - Нет.</para>
        /// </param>
        /// <param name="named">Имя привязываемого типа.</param>
        public void AddNamedBinding(Type sourceType, Type targetType, string named, bool isSingleton = false)
        {
            // Both branches bind the same way apart from scope. The name is what Get<T>(name) must
            // pass to select this binding.
            if (isSingleton)
                _kernel.Bind(sourceType).To(targetType).InSingletonScope().Named(named);
            else
                _kernel.Bind(sourceType).To(targetType).Named(named);
        }

        #endregion
    }
}
