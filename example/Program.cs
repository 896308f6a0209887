/*
 * Main runs each container task once and prints a numbered line for it: installing the static
 * container, type bindings with a singleton, one binding shared by two interfaces, factory
 * bindings, named bindings, and resolving with a constructor argument given by name. The sample
 * types above are what it binds. Service and Greeting take an IRepository in their constructors,
 * so resolving them also pulls that dependency from the bindings. DI.Create has to come first,
 * since the tests show that before it every Get answers null.
 */
using System;
using System.Collections.Generic;
using IoC;

namespace Example
{
    public interface IRepository
    {
    }

    public class Repository : IRepository
    {
    }

    public class MemoryRepository : IRepository
    {
    }

    public interface IService
    {
        IRepository Repository { get; }
    }

    public class Service : IService
    {
        public Service(IRepository repository)
        {
            Repository = repository;
        }

        public IRepository Repository { get; }
    }

    public interface IReader
    {
    }

    public interface IWriter
    {
    }

    public class Store : IReader, IWriter
    {
    }

    public class Ticket
    {
        public Ticket(int number)
        {
            Number = number;
        }

        public int Number { get; }
    }

    public class Greeting
    {
        public Greeting(string text, IRepository repository)
        {
            Text = text;
            Repository = repository;
        }

        public string Text { get; }

        public IRepository Repository { get; }
    }

    /// <summary>
    ///     Пример: каждая задача библиотеки один раз, как ее выполняет вызывающий код.
    /// </summary>
    public static class Program
    {
        #region Methods

        public static void Main()
        {
            // Installs the container that every later DI call in Main works on.
            DI.Create(new NinjectDependencyInjection());
            Console.WriteLine($"1. DI.Instance: {DI.Instance.GetType().Name}");

            DI.AddBinding(typeof(IRepository), typeof(Repository));
            DI.AddBinding(typeof(IService), typeof(Service), true);
            // Only IService is a singleton, so its Repository was built once along with it, while
            // each DI.Get<IRepository>() builds a new Repository; both comparisons print True.
            var service = DI.Get<IService>();
            Console.WriteLine($"2. IService -> {service.GetType().Name}, singleton, same object twice: " +
                $"{service == DI.Instance.Get(typeof(IService))}; its IRepository -> " +
                $"{service.Repository.GetType().Name}, new on each get: {service.Repository != DI.Get<IRepository>()}");

            // A single binding answers for both interfaces, and with the singleton flag the reader
            // and the writer are one Store object.
            DI.AddBinding(new[] { typeof(IReader), typeof(IWriter) }, typeof(Store), true);
            Console.WriteLine($"3. IReader and IWriter -> {DI.Get<IReader>().GetType().Name}, " +
                $"one object: {DI.Get<IReader>() == DI.Get<IWriter>()}");

            var tickets = 0;
            var texts = 0;
            // The lambdas capture the counters, so the Ticket factory gives 1 and then 2, while
            // the singleton string factory runs once and both prints show "text of call 1".
            DI.Instance.AddBinding(() => new Ticket(++tickets));
            DI.Instance.AddBinding(() => $"text of call {++texts}", true);
            Console.WriteLine($"4. Factory: tickets {DI.Get<Ticket>().Number}, {DI.Get<Ticket>().Number}; " +
                $"singleton: \"{DI.Get<string>()}\", \"{DI.Get<string>()}\"");

            DI.AddNamedBinding(typeof(IRepository), typeof(Repository), "file");
            DI.AddNamedBinding(typeof(IRepository), typeof(MemoryRepository), "memory", true);
            Console.WriteLine($"5. Named: file -> {DI.Get<IRepository>("file").GetType().Name}, " +
                $"memory -> {DI.Get<IRepository>("memory").GetType().Name}, singleton, same object twice: " +
                $"{DI.Get<IRepository>("memory") == DI.Get<IRepository>("memory")}");

            // The argument name must match the constructor parameter name text; repository has no
            // argument, so it comes from the IRepository binding made earlier.
            var greeting = DI.GetWithParameters<Greeting>(new List<Parameter> { new Parameter("text", "Hello") });
            Console.WriteLine($"6. Greeting: text \"{greeting.Text}\" from the argument, " +
                $"IRepository -> {greeting.Repository.GetType().Name} from the bindings");
        }

        #endregion
    }
}
