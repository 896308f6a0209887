// Небольшая рабочая замена пакета Ninject, которого нет в реестре NuGet этой машины.
// Содержит только те члены, которые вызывает src/IoC/NinjectDependencyInjection.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject.Parameters;

namespace Ninject
{
    /// <summary>
    ///     Контекст создания объекта, передаваемый фабричному методу привязки.
    /// </summary>
    public interface IContext
    {
    }

    public class Binding
    {
        #region Variables

        private readonly StandardKernel _kernel;

        /// <summary>
        ///     Метод создания объекта по параметрам конструктора.
        /// </summary>
        private Func<IParameter[], object> _create;

        private bool _isSingleton;

        private object _instance;

        #endregion

        #region Constructors

        internal Binding(StandardKernel kernel, Type[] services)
        {
            _kernel = kernel;
            Services = services;
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Привязывает типы к реализации, которую создает ядро.
        /// </summary>
        /// <param name="implementation">Тип реализации.</param>
        public Binding To(Type implementation)
        {
            _create = parameters => _kernel.Create(implementation, parameters);
            return this;
        }

        /// <summary>
        ///     Привязывает типы к фабричному методу.
        /// </summary>
        /// <param name="method">Метод создания объекта.</param>
        public Binding ToMethod<T>(Func<IContext, T> method)
        {
            // This stub passes the kernel itself as the context, while Ninject builds a separate
            // context for each request.
            _create = parameters => method(_kernel);
            return this;
        }

        /// <summary>
        ///     Делает объект привязки одиночкой для всех ее типов.
        /// </summary>
        public Binding InSingletonScope()
        {
            _isSingleton = true;
            return this;
        }

        /// <summary>
        ///     Задает имя, по которому привязка отвечает на запрос.
        /// </summary>
        /// <param name="name">Имя привязки.</param>
        public Binding Named(string name)
        {
            Name = name;
            return this;
        }

        /// <summary>
        ///     Получает объект привязки.
        /// </summary>
        /// <param name="parameters">Параметры, передаваемые в конструктор.</param>
        internal object Get(IParameter[] parameters) =>
            _isSingleton ? _instance ??= _create(parameters) : _create(parameters);

        #endregion

        #region Properties

        /// <summary>
        ///     Типы, на которые отвечает привязка.
        /// </summary>
        internal Type[] Services { get; }

        /// <summary>
        ///     Имя привязки; null - привязка без имени.
        /// </summary>
        internal string Name { get; private set; }

        #endregion
    }

    public class StandardKernel : IContext
    {
        #region Variables

        private readonly List<Binding> _bindings = new List<Binding>();

        #endregion

        #region Methods

        /// <summary>
        ///     Добавляет одну привязку для всех указанных типов.
        /// </summary>
        /// <param name="services">Необходимые типы.</param>
        public Binding Bind(params Type[] services)
        {
            var binding = new Binding(this, services);
            _bindings.Add(binding);
            return binding;
        }

        public Binding Bind<T>() => Bind(typeof(T));

        public T Get<T>(params IParameter[] parameters) => (T)Resolve(typeof(T), null, parameters);

        public T Get<T>(string name) => (T)Resolve(typeof(T), name, new IParameter[0]);

        public object Get(Type service) => Resolve(service, null, new IParameter[0]);

        /// <summary>
        ///     Находит привязку типа с указанным именем.
        /// </summary>
        private Binding Find(Type service, string name) =>
            _bindings.FirstOrDefault(b => b.Name == name && b.Services.Contains(service));

        /// <summary>
        ///     Получает объект из привязки, а без нее создает сам тип.
        /// </summary>
        private object Resolve(Type service, string name, IParameter[] parameters)
        {
            // If several bindings match, this stub takes the first one added, unlike Ninject,
            // which throws an ActivationException for more than one matching binding.
            var binding = Find(service, name);
            return binding != null ? binding.Get(parameters) : Create(service, parameters);
        }

        /// <summary>
        ///     Создает объект конструктором с наибольшим числом параметров, которые все можно заполнить.
        /// </summary>
        /// <param name="type">Тип создаваемого объекта.</param>
        /// <param name="parameters">Параметры, передаваемые в конструктор по имени.</param>
        internal object Create(Type type, IParameter[] parameters)
        {
            var constructor = type.IsAbstract ? null : type.GetConstructors()
                .Where(c => c.GetParameters().All(p =>
                    parameters.Any(a => a.Name == p.Name) || Find(p.ParameterType, null) != null || !p.ParameterType.IsAbstract))
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (constructor == null)
                throw new InvalidOperationException($"Не удалось создать объект типа {type.FullName}.");
            return constructor.Invoke(constructor.GetParameters()
                .Select(p => parameters.FirstOrDefault(a => a.Name == p.Name) is { } argument ? argument.Value : Get(p.ParameterType))
                .ToArray());
        }

        #endregion
    }
}

namespace Ninject.Parameters
{
    public interface IParameter
    {
        /// <summary>
        ///     Имя параметра.
        /// </summary>
        string Name { get; }

        /// <summary>
        ///     Значение параметра.
        /// </summary>
        object Value { get; }
    }

    public class ConstructorArgument : IParameter
    {
        #region Constructors

        public ConstructorArgument(string name, object value)
        {
            Name = name;
            Value = value;
        }

        #endregion

        #region Properties

        public string Name { get; }

        public object Value { get; }

        #endregion
    }
}
