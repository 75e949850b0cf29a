/*
 * Host-side IAlibabaProxy that stores every object it hands out in a dictionary keyed by the
 * object's Guid ID. Incoming objects are resolved by that ID alone, so the caller's copy only has
 * to carry its ID. Each operation catches exceptions and returns them inside the result object
 * instead of throwing. An ID that is not registered yields a null result rather than an error.
 */
using ATM;
using System;
using System.Collections.Generic;

namespace LORRADEX
{
  public class AlibabaProxyServer : IAlibabaProxy
  {
    /// <summary>
    /// Registry of handed-out objects. CreateMandant and method results that are objects fill it,
    /// and Done empties it.
    /// </summary>
    Dictionary<Guid, IAlibabaObject> objects = new Dictionary<Guid, IAlibabaObject>();


    public virtual IAlibabaMandantResult CreateMandant()
    {
      try
      {
        var mandant = new AlibabaMandant(false);
        PrepareObject(mandant);
        return new AlibabaMandantResult() { Result = mandant };
      }
      catch (Exception ex)
      {
        return new AlibabaMandantResult() { Exception = AlibabaProxyExceptionHelper.ToAlibabaException(ex) };
      }
    }

    public virtual bool Init(out string message)
    {
      message = null;

      try
      {
        // Init only runs AlibabaMandant.CheckFibuNT; if it throws, the exception text becomes the
        // failure message.
        AlibabaMandant.CheckFibuNT();
      }
      catch (Exception ex)
      {
        message = ex.Message;
        return false;
      }

      return true;
    }

    public virtual void Done()
    {
      objects.Clear();
    }

    public virtual IAlibabaStringResult ObjectName(IAlibabaObject obj)
    {
      try
      {
        string result = null;
        IAlibabaObject origObject = GetOriginalObject(obj.ID);
        if (origObject != null)
          result = origObject.ObjectName;

        return new AlibabaStringResult() { Result = result };
      }
      catch (Exception ex)
      {
        return new AlibabaStringResult() { Exception = AlibabaProxyExceptionHelper.ToAlibabaException(ex) };
      }
    }

    public virtual IAlibabaObjectResult GetProperty(IAlibabaObject obj, string property)
    {
      try
      {
        object result = null;
        IAlibabaObject origObject = GetOriginalObject(obj.ID);
        if (origObject != null)
          result = origObject.GetProperty(property);

        return new AlibabaObjectResult() { Result = result };
      }
      catch (Exception ex)
      {
        return new AlibabaObjectResult() { Exception = AlibabaProxyExceptionHelper.ToAlibabaException(ex) };
      }
    }

    public virtual IAlibabaObjectResult SetProperty(IAlibabaObject obj, string property, object value)
    {
      try
      {
        object result = null;
        IAlibabaObject origObject = GetOriginalObject(obj.ID);
        if (origObject != null)
          result = origObject.SetProperty(property, value);

        return new AlibabaObjectResult() { Result = result };
      }
      catch (Exception ex)
      {
        return new AlibabaObjectResult() { Exception = AlibabaProxyExceptionHelper.ToAlibabaException(ex) };
      }
    }

    public virtual IAlibabaObjectResult InvokeMethod(IAlibabaObject obj, string method, object[] args)
    {
      try
      {
        // если в args содержатся модели, заменить их на _Obj
        if (args != null && args.Length != 0)
        {
          // Each object argument is replaced by the Obj of its registered original, so the
          // underlying method gets the real object and not the received copy. A copy with an
          // unknown ID makes that lookup throw, which ends in an exception result.
          bool hasModels = false;
          var lst = new System.Collections.ArrayList(args.Length);
          foreach (var arg in args)
          {
            if (arg is IAlibabaObject)
            {
              hasModels = true;
              var model = (IAlibabaObject)arg;
              lst.Add(GetOriginalObject(model.ID).Obj);
            }
            else
            {
              lst.Add(arg);
            }
          }

          // The array is replaced only when at least one argument was swapped.
          if (hasModels)
            args = lst.ToArray();
        }

        object result = null;
        IAlibabaObject origObject = GetOriginalObject(obj.ID);
        if (origObject != null)
        {
          result = origObject.InvokeMethod(method, args);

          // A by-reference result is wrapped in a new AlibabaObject with its own ID and
          // registered, so the client gets a handle it can send back in later calls.
          if (result is MarshalByRefObject)
          {
            AlibabaObject alibabaObject = new AlibabaObject(result);
            PrepareObject(alibabaObject);
            result = alibabaObject;
          }
        }

        return new AlibabaObjectResult() { Result = result };
      }
      catch (Exception ex)
      {
        return new AlibabaObjectResult() { Exception = AlibabaProxyExceptionHelper.ToAlibabaException(ex) };
      }
    }

    void PrepareObject(IAlibabaObject obj)
    {
      // If an ID is already present, the object registered first stays.
      if (!objects.ContainsKey(obj.ID))
        objects.Add(obj.ID, obj);
    }

    IAlibabaObject GetOriginalObject(Guid id)
    {
      if (!objects.ContainsKey(id))
        return null;

      return objects[id];
    }
  }
}
