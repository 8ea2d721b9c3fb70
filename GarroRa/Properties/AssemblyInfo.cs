using System.Runtime.CompilerServices;

// 测试项目直接使用本程序集的内部处理者和命令
[assembly: InternalsVisibleTo("NYCCPApp.Tests")]
