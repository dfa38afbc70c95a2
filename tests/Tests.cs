/*
 * Checks the load context from two sides: managed names resolve to already-loaded default
 * assemblies or throw FileNotFoundException, and a native library placed in BepInEx/core under the
 * working directory loads to a nonzero handle.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

public class Tests
{
    [Fact]
    public void LoadSendsDefaultAssembliesBack()
    {
        var context = new BepInExLoadContext();
        var assembly = typeof(Tests).Assembly;
        Assert.Same(assembly, context.LoadFromAssemblyName(assembly.GetName()));
        Assert.Throws<FileNotFoundException>(() => context.LoadFromAssemblyName(new AssemblyName("Missing")));
    }

    [Fact]
    public void LoadUnmanagedDllLoadsFromBepInExCore()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var core = Directory.CreateDirectory(Path.Combine(folder, "BepInEx", "core")).FullName;
        File.Copy(Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "libSystem.Native.so"), Path.Combine(core, "libSystem.Native.so"));
        Environment.CurrentDirectory = folder;
        // The method is protected, so reflection binds it as a delegate on a fresh context.
        var load = typeof(BepInExLoadContext).GetMethod("LoadUnmanagedDll", BindingFlags.NonPublic | BindingFlags.Instance)!
            .CreateDelegate<Func<string, nint>>(new BepInExLoadContext());
        Assert.NotEqual(0, load("libSystem.Native.so"));
        // Zero means no library was found.
        Assert.Equal(0, load("libMissing.so"));
    }
}
