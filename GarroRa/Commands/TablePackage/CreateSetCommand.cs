namespace GarroRa.Commands.TablePackage
{
    // 创建表格包集合
    internal class CreateSetCommand : SyroRex.Bus.Command
    {
        //表格包集合名称
        public string Name { get; set; }

        //表格包集合Id
        public long Id { get; set; }
    }
}
