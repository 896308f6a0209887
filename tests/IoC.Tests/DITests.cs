/*
 * xUnit tests that drive the static DI facade through each library task and check the objects it
 * returns. Start replaces the static container with a fresh NinjectDependencyInjection, so
 * bindings from an earlier test do not answer in a later one; tests that need two setups call it
 * twice. The types above mirror the example's: Service and Greeting ask for an IRepository, which
 * lets the tests check that dependencies are filled from bindings.
 */
using System.Collections.Generic;
using Xunit;

namespace IoC.Tests
{
    public interface IRepository
    {
    }

    public class Repository : IRepository
    {
    }

    public class OtherRepository : IRepository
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
    ///     Задачи библиотеки через DI; DI хранит один статический экземпляр, поэтому все тесты в одном классе.
    /// </summary>
    public class DITests
    {
        #region Methods

        private static void Start() => DI.Create(new NinjectDependencyInjection());

        [Fact]
        public void BeforeCreate_AnswersDefault_AfterCreate_GivesContainer()
        {
            // Clearing the container first makes the next calls run with no container; the adds
            // must not throw and the gets must answer null instead of resolving.
            DI.Create(null);
            DI.AddBinding(typeof(IRepository), typeof(Repository));
            DI.AddBinding(new[] { typeof(IRepository) }, typeof(Repository));
            DI.AddNamedBinding(typeof(IRepository), typeof(Repository), "a");
            Assert.Null(DI.Instance);
            Assert.Null(DI.Get<IRepository>());
            Assert.Null(DI.Get<IRepository>("a"));
            Assert.Null(DI.GetWithParameters<Greeting>(new List<Parameter>()));

            var ioc = new NinjectDependencyInjection();
            // A fresh container is installed at the end, and Assert.Same checks that DI.Instance
            // is that exact object, not an equal one.
            DI.Create(ioc);
            Assert.Same(ioc, DI.Instance);
        }

        [Fact]
        public void AddBinding_GivesNewObjectWithItsDependencies()
        {
            Start();
            DI.AddBinding(typeof(IRepository), typeof(Repository));
            DI.AddBinding(typeof(IService), typeof(Service));

            var service = DI.Get<IService>();
            Assert.IsType<Service>(service);
            Assert.IsType<Repository>(service.Repository);
            // Without the singleton flag, each Get builds a new Service.
            Assert.NotSame(service, DI.Get<IService>());
            // The non-generic Get(Type) on the instance resolves through the same bindings as the
            // generic DI.Get.
            Assert.IsType<Service>(DI.Instance.Get(typeof(IService)));
        }

        [Fact]
        public void AddBinding_Singleton_GivesSameObject()
        {
            Start();
            DI.AddBinding(typeof(IRepository), typeof(Repository), true);

            Assert.Same(DI.Get<IRepository>(), DI.Instance.Get(typeof(IRepository)));
        }

        [Fact]
        public void AddBindingOfSeveralTypes_SingletonGivesOneObjectForAll()
        {
            Start();
            // One binding answers for both types, so with the singleton flag both requests share
            // its one object; without it, after Start, each request builds a new one.
            DI.AddBinding(new[] { typeof(IRepository), typeof(Repository) }, typeof(Repository), true);
            Assert.Same(DI.Get<IRepository>(), DI.Get<Repository>());

            Start();
            DI.AddBinding(new[] { typeof(IRepository), typeof(Repository) }, typeof(Repository));
            Assert.IsType<Repository>(DI.Get<IRepository>());
            Assert.NotSame(DI.Get<IRepository>(), DI.Get<Repository>());
        }

        [Fact]
        public void AddBindingOfMethod_CallsMethodForEachObject_SingletonOnce()
        {
            var calls = 0;
            Start();
            DI.Instance.AddBinding<IRepository>(() =>
            {
                calls++;
                return new OtherRepository();
            });
            Assert.IsType<OtherRepository>(DI.Get<IRepository>());
            Assert.NotSame(DI.Get<IRepository>(), DI.Get<IRepository>());
            // Three calls: one for the IsType check and two for the NotSame check, so the factory
            // runs on every Get.
            Assert.Equal(3, calls);

            calls = 0;
            Start();
            DI.Instance.AddBinding<IRepository>(() =>
            {
                calls++;
                return new OtherRepository();
            }, true);
            Assert.Same(DI.Get<IRepository>(), DI.Get<IRepository>());
            // The singleton factory runs only on the first of the two gets.
            Assert.Equal(1, calls);
        }

        [Fact]
        public void AddNamedBinding_EachNameGivesItsImplementation()
        {
            Start();
            DI.AddNamedBinding(typeof(IRepository), typeof(Repository), "plain");
            DI.AddNamedBinding(typeof(IRepository), typeof(OtherRepository), "single", true);

            Assert.IsType<Repository>(DI.Get<IRepository>("plain"));
            Assert.NotSame(DI.Get<IRepository>("plain"), DI.Get<IRepository>("plain"));
            Assert.IsType<OtherRepository>(DI.Get<IRepository>("single"));
            Assert.Same(DI.Get<IRepository>("single"), DI.Get<IRepository>("single"));
            // IRepository has only named bindings now, so an unnamed request cannot be filled and
            // throws; ThrowsAny accepts any exception type.
            Assert.ThrowsAny<System.Exception>(() => DI.Get<IRepository>());
        }

        [Fact]
        public void GetWithParameters_PassesArgumentByName_RestFromBindings()
        {
            Start();
            DI.AddBinding(typeof(IRepository), typeof(Repository));

            // The name "text" is matched to Greeting's constructor parameter; repository is left
            // to the IRepository binding.
            var greeting = DI.GetWithParameters<Greeting>(new List<Parameter> { new Parameter("text", "привет") });
            Assert.Equal("привет", greeting.Text);
            Assert.IsType<Repository>(greeting.Repository);
        }

        #endregion
    }
}
