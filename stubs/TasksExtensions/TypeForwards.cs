// Stand-in für System.Threading.Tasks.Extensions 4.2.0.1 (Paket 4.5.4, von EF Core 3.1 und Microsoft.Bcl.AsyncInterfaces
// gebraucht) unter Mono. Das Paket bringt für net461 eigene Typen ValueTask/ValueTask<T>; Monos mscorlib hat sie auch, und
// Monos DbConnection/DbTransaction liefern BeginTransactionAsync/CloseAsync/DisposeAsync mit den Typen der Laufzeit.
// EF Core baut dafür Delegaten mit den Typen des Pakets (System.Data.Common.DbConnectionExtensions) und scheitert:
// "Expression of type ValueTask`1[DbTransaction] cannot be used for return type ValueTask`1[DbTransaction]".
// Diese Assembly gleichen Namens und gleicher Version leitet jeden Typ des Pakets an Monos mscorlib weiter; so gibt es im
// Prozess nur einen ValueTask. TasksExtensions.targets baut sie mit mcs und ersetzt damit die Paketdatei im Ausgabeordner.
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Threading.Tasks.Sources;

[assembly: AssemblyVersion("4.2.0.1")]
[assembly: TypeForwardedTo(typeof(ValueTask))]
[assembly: TypeForwardedTo(typeof(ValueTask<>))]
[assembly: TypeForwardedTo(typeof(ValueTaskSourceOnCompletedFlags))]
[assembly: TypeForwardedTo(typeof(ValueTaskSourceStatus))]
[assembly: TypeForwardedTo(typeof(IValueTaskSource))]
[assembly: TypeForwardedTo(typeof(IValueTaskSource<>))]
[assembly: TypeForwardedTo(typeof(AsyncMethodBuilderAttribute))]
[assembly: TypeForwardedTo(typeof(AsyncValueTaskMethodBuilder))]
[assembly: TypeForwardedTo(typeof(AsyncValueTaskMethodBuilder<>))]
[assembly: TypeForwardedTo(typeof(ConfiguredValueTaskAwaitable))]
[assembly: TypeForwardedTo(typeof(ConfiguredValueTaskAwaitable<>))]
[assembly: TypeForwardedTo(typeof(ValueTaskAwaiter))]
[assembly: TypeForwardedTo(typeof(ValueTaskAwaiter<>))]
