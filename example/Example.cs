/*
 * For each search folder, prints the core assembly's path with its loaded name, or "missing".
 */
#:project ../src
#:property PublishAot=false
var context = new BepInExLoadContext();
foreach (var folder in BepInExLoadContext.RelativeSearchPaths)
{
    // Relative folders resolve against the current working directory.
    var path = Path.GetFullPath(Path.Combine(folder, BepInExLoadContext.BepInExCoreName + ".dll"));
    Console.WriteLine(File.Exists(path) ? $"{path}: {context.LoadFromAssemblyPath(path).FullName}" : $"{path}: missing");
}
