using System;
using System.Collections.Generic;

namespace IoC
{
    /// <summary>
    /// Contract for registering and resolving bindings. When isSingleton is true, every resolve of
    /// that binding shares one object; otherwise each resolve builds a new one. A name given to
    /// AddNamedBinding is the key later passed to Get&lt;T&gt;(name). The Func-based
    /// AddBinding&lt;T&gt; and Get(Type) have no static counterpart in DI, so they are reachable
    /// only through DI.Instance.
    /// </summary>
    public interface IDependencyInjection
    {
        /// <summary>
        ///     Получает объекта указанного типа.
        /// </summary>
        /// <typeparam name="T">Тип создаваемого объекта.</typeparam>
        /// <returns>Экземпляр объекта указанного типа.</returns>
        T Get<T>();

        /// <summary>
        ///     Получает объекта указанного именованного типа.
        /// </summary>
        /// <typeparam name="T">Тип создаваемого объекта.</typeparam>
        /// <param name="name">Имя типа, указываемое при добавлении привязки, содержащей этот тип.</param>
        /// <returns>Экземпляр объекта указанного типа.</returns>
        T Get<T>(string name);

        /// <summary>
        ///     Получает объекта с параметрами конструктора указанного типа.
        /// </summary>
        /// <typeparam name="T">Тип создаваемого объекта.</typeparam>
        /// <param name="parameters">Имя конструктора и связанные с ними параметры, передаваемые в конструктор.</param>
        /// <returns>Экземпляр объекта указанного типа.</returns>
        T GetWithParameters<T>(List<Parameter> parameters);

        /// <summary>
        ///     Получает объекта указанного типа.
        /// </summary>
        /// <param name="type">Тип, к которому необходимо привести вернувшийся тип.</param>
        /// <returns>Экземпляр объекта указанного типа.</returns>
        object Get(Type type);

        /// <summary>
        ///     Добавляет привязку типа.
        /// </summary>
        /// <param name="sourceType">Необходимый тип.</param>
        /// <param name="targetType">Тип реализации.</param>
        /// <param name="isSingleton">Указывает, является ли создаваемый объект одиночкой.
        ///     <para>True - Да; False - Нет.</para>
        /// </param>
        void AddBinding(Type sourceType, Type targetType, bool isSingleton = false);

        /// <summary>
        ///     Добавляет привязку типа.
        /// </summary>
        /// <param name="sourceTypes">Необходимый тип.</param>
        /// <param name="targetType">Тип реализации.</param>
        /// <param name="isSingleton">Указывает, является ли создаваемый объект одиночкой.
        ///     <para>True - Да; False - Нет.</para>
        /// </param>
        void AddBinding(Type[] sourceTypes, Type targetType, bool isSingleton = false);

        /// <summary>
        ///     Добавляет привязку типа, используя фабричный метод.
        /// </summary>
        /// <typeparam name="T">Тип, реализуемый фабричным методом.</typeparam>
        /// <param name="func">Метод создания объекта указанного типа.</param>
        /// <param name="isSingleton">Указывает, является ли создаваемый объект одиночкой.
        ///     <para>True - Да; False - Нет.</para>
        /// </param>
        void AddBinding<T>(Func<T> func, bool isSingleton = false);

        /// <summary>
        ///     Добавляет привязку типа.
        /// </summary>
        /// <param name="sourceType">Необходимый тип.</param>
        /// <param name="targetType">Тип реализации.</param>
        /// <param name="isSingleton">Указывает, является ли создаваемый объект одиночкой.
        ///     <para>True - Да; False - Нет.</para>
        /// </param>
        /// <param name="named">Имя привязываемого типа.</param>
        void AddNamedBinding(Type sourceType, Type targetType, string named, bool isSingleton = false);
    }
}
