using System;
using System.Collections.Generic;

namespace IoC
{
    /// <summary>
    /// Static access point over one IDependencyInjection. Until Create has been called, every Get
    /// returns default(T) and every AddBinding is silently dropped.
    /// </summary>
    public class DI
    {
        #region Variables

        /// <summary>
        /// Volatile so that an instance set by Create on one thread is seen by readers on other
        /// threads without a lock.
        /// </summary>
        private static volatile IDependencyInjection _instance;

        #endregion

        #region Methods

        /// <summary>
        ///     Запускает систему инициализации зависимостей.
        /// </summary>
        /// <param name="ioc">Объект фреймворка инверсии зависимостей.</param>
        public static void Create(IDependencyInjection ioc)
        {
            // Replaces any earlier container outright. Bindings added to the previous instance are
            // not carried over, so call this once, before any registration.
            _instance = ioc;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null before Create. Code that uses Instance directly must check for that itself, unlike
        /// the static helpers below.
        /// </summary>
        public static IDependencyInjection Instance
        {
            get { return _instance; }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Получает объект указанного типа из системы инициализации зависимостей.
        /// </summary>
        /// <typeparam name="T">Тип возвращаемого значения.</typeparam>
        /// <returns>Экземпляр объекта указанного типа.</returns>
        public static T Get<T>() => Instance == null ? default(T) : Instance.Get<T>();

        /// <summary>
        ///     Получает объект указанного именованного типа из системы инициализации зависимостей.
        /// </summary>
        /// <typeparam name="T">Тип возвращаемого значения.</typeparam>
        /// <param name="name">Имя типа, указываемое при добавлении привязки, содержащей этот тип.</param>
        /// <returns>Экземпляр объекта указанного типа.</returns>
        public static T Get<T>(string name) => Instance == null ? default(T) : Instance.Get<T>(name);

        /// <summary>
        ///     Получает объект с параметрами конструктора указанного типа из системы инициализации зависимостей.
        /// </summary>
        /// <typeparam name="T">Тип возвращаемого значения.</typeparam>
        /// <param name="parameters">Параметры, передаваемые в конструктор.</param>
        /// <returns>Экземпляр объекта указанного типа.</returns>
        public static T GetWithParameters<T>(List<Parameter> parameters) =>
            Instance == null ? default(T) : Instance.GetWithParameters<T>(parameters);

        /// <summary>
        ///     Добавляет привязку типа в систему инициализации зависимостей.
        /// </summary>
        /// <param name="sourceType">Необходимый тип.</param>
        /// <param name="targetType">Тип реализации.</param>
        /// <param name="isSingletone">Указывает, является ли создаваемый объект одиночкой.</param>
        public static void AddBinding(Type sourceType, Type targetType, bool isSingletone = false)
        {
            // Without a container the binding is discarded with no error. Registration done before
            // Create is therefore lost, not queued.
            if (Instance == null)
                return;
            Instance.AddBinding(sourceType, targetType, isSingletone);
        }

        /// <summary>
        ///     Добавляет привязку типов в систему инициализации зависимостей.
        /// </summary>
        /// <param name="sourcesType">Коллекция необходимых типов.</param>
        /// <param name="targetType">Тип реализации.</param>
        /// <param name="isSingletone">Указывает, является ли создаваемый объект одиночкой.</param>
        public static void AddBinding(Type[] sourcesType, Type targetType, bool isSingletone = false)
        {
            // Same rule as the single-type overload: no container means the binding is silently
            // ignored.
            if (Instance == null)
                return;
            Instance.AddBinding(sourcesType, targetType, isSingletone);
        }

        /// <summary>
        ///     Добавляет именованную привязку типа в систему инициализации зависимостей.
        /// </summary>
        /// <param name="sourceType">Необходимый тип.</param>
        /// <param name="targetType">Тип реализации.</param>
        /// <param name="named">Имя типа.</param>
        /// <param name="isSingleton">Указывает, является ли создаваемый объект одиночкой.</param>
        public static void AddNamedBinding(Type sourceType, Type targetType, string named, bool isSingleton = false)
        {
            // A named binding added before Create is dropped, and Get<T>(name) will later find
            // nothing under that name.
            if (Instance == null)
                return;
            Instance.AddNamedBinding(sourceType, targetType, named, isSingleton);
        }

        #endregion
    }
}
