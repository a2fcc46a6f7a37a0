/*
 * Carries one module's id, name and three flags, all set once in the constructor; the private
 * setters keep them fixed for code outside the class.
 */
namespace CyvaTec
{
  public class ModuleInfo
  {
    public ModuleInfo(string moduleId, string name, bool isAvailable, bool isInternal, bool isActivatedByUser)
    {
      ModuleId = moduleId;
      Name = name;
      IsAvailable = isAvailable;
      IsInternal = isInternal;
      IsActivatedByUser = isActivatedByUser;
    }
    public string ModuleId { get; private set; }
    public string Name { get; private set; }
    public bool IsAvailable { get; private set; }
    public bool IsInternal { get; private set; }
    public bool IsActivatedByUser { get; private set; }
  }

}
