/*
 * Binds a channel of OutputManager to a member of another component on the same GameObject through
 * reflection. Awake resolves componentName, then either the property PropertyName or the method
 * MethodName, and turns its setter or method into a typed delegate. Start registers the node only
 * when a setter or method was found. The SetData overloads then convert the pushed value to
 * whatever type the target takes, so one channel can feed a text label, a number or a flag.
 */
using System;
using System.Reflection;
using UnityEngine;

public class OutputNode : MonoBehaviour
{
    public int                      ch;
    public OutputManager.EOutputChannel      channel;
    public string                   componentName;
    public string                   PropertyName;
    public string                   MethodName;
    public string                   MethodArg;
     
    /// <summary>
    /// stringFormat applies only when a float reaches a string target, and prefix is appended after
    /// the value text, not before it.
    /// </summary>
    public string					stringFormat = "0.00";
    public string					prefix = string.Empty;

    Component                   mComponent;
    MethodInfo                  mOutputMethod;
    PropertyInfo                mPropertyInfo;
    Type                        mComponentType;
    Type                        mOutputPropertyType;

    Action<string>              mStringOutputDelegate;
    Action<float>               mFloatOutputDelegate;
    Action<int>                 mIntOutputDelegate;
    Action<bool>                mBoolOutputDelegate;
    Action<object>                  mDRAVATRO;
    Action                          mVoidOutputDelegate;

    // Use this for initialization
    void Awake()
    {
        mComponent = null;
        mOutputMethod = null;
        mComponentType = null;
        mOutputPropertyType = null;
        mVoidOutputDelegate = null;

        // Type.GetType with a bare type name finds only types in the calling assembly or the core
        // library. If the type is not found, nothing is bound and the node never registers.
        mComponentType = Type.GetType(componentName);

        if (mComponentType != null)
        {
            mComponent = GetComponent(mComponentType);

            if (mComponent != null)
            {
                // A property takes priority: MethodName and MethodArg are consulted only when no
                // public property named PropertyName exists.
                mPropertyInfo = mComponent.GetType().GetProperty(PropertyName);

                if (mPropertyInfo != null)
                {
                    mOutputPropertyType = mPropertyInfo.PropertyType;

                    mOutputMethod = mPropertyInfo.GetSetMethod();

                    if (mOutputPropertyType == typeof(System.String))
                    {
                        mStringOutputDelegate = (Action<string>)Delegate.CreateDelegate(typeof(Action<string>), mComponent, mOutputMethod);
                    }
                    else if (mOutputPropertyType == typeof(float))
                    {
                        mFloatOutputDelegate = (Action<float>)Delegate.CreateDelegate(typeof(Action<float>), mComponent, mOutputMethod);
                    }
                    else if (mOutputPropertyType == typeof(bool))
                    {
                        mBoolOutputDelegate = (Action<bool>)Delegate.CreateDelegate(typeof(Action<bool>), mComponent, mOutputMethod);
                    }
                    else if (mOutputPropertyType == typeof(int))
                    {
                        mIntOutputDelegate = (Action<int>)Delegate.CreateDelegate(typeof(Action<int>), mComponent, mOutputMethod);
                    }
				}else if(MethodArg == string.Empty)
				{
					mOutputMethod = mComponent.GetType().GetMethod(MethodName);
				
					if(mOutputMethod != null)
					{
						mVoidOutputDelegate = (Action)Delegate.CreateDelegate(typeof(Action), mComponent, mOutputMethod);
					}
				}
				else
				{
					// MethodArg names the single parameter type. That type also becomes
					// mOutputPropertyType, which the SetData overloads switch on.
					Type[] argType = {Type.GetType(MethodArg)};
					
					mOutputMethod = mComponent.GetType().GetMethod(MethodName, argType);
					
					mOutputPropertyType = argType[0];
					
					if(mOutputMethod != null)
					{
		                if (mOutputPropertyType == typeof(System.String))
		                {
		                    mStringOutputDelegate = (Action<string>)Delegate.CreateDelegate(typeof(Action<string>), mComponent, mOutputMethod);
		                }
		                else if (mOutputPropertyType == typeof(float))
		                {
		                    mFloatOutputDelegate = (Action<float>)Delegate.CreateDelegate(typeof(Action<float>), mComponent, mOutputMethod);
		                }
		                else if (mOutputPropertyType == typeof(bool))
		                {
		                    mBoolOutputDelegate = (Action<bool>)Delegate.CreateDelegate(typeof(Action<bool>), mComponent, mOutputMethod);
		                }
		                else if (mOutputPropertyType == typeof(int))
		                {
		                    mIntOutputDelegate = (Action<int>)Delegate.CreateDelegate(typeof(Action<int>), mComponent, mOutputMethod);
		                }
					}
				}
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // A property of a type other than string, float, bool or int still has a setter and
        // registers, but then no SetData branch matches and pushed values are dropped.
        if (mOutputMethod != null)
        {
            OutputManager.Instance.RegisterOutputNode(this);
        }
    }

    public void SetData(int data)
    {
        if (mOutputPropertyType == typeof(System.String))
        {
            // For example, 42 with prefix " km" becomes "42 km".
            mStringOutputDelegate(data.ToString() + prefix);
        }
        else if (mOutputPropertyType == typeof(float))
        {
            mFloatOutputDelegate(data);
        }
        else if (mOutputPropertyType == typeof(bool))
        {
            if (data > 0)
            {
                mBoolOutputDelegate(true);
            }
            else
            {
                mBoolOutputDelegate(false);
            }
        }
        else if (mOutputPropertyType == typeof(int))
        {
            mIntOutputDelegate(data);
        }
    }

    public void SetData(float data)
    {
        if (mOutputPropertyType == typeof(System.String))
        {
            // With the default "0.00", 3.14159 becomes "3.14"; the decimal separator follows the
            // current culture.
            mStringOutputDelegate(data.ToString(stringFormat) + prefix);
        }
        else if (mOutputPropertyType == typeof(float))
        {
            mFloatOutputDelegate(data);
        }
        else if (mOutputPropertyType == typeof(bool))
        {
            // Only values above zero count as true, so 0 and negative values set false.
            if (data > 0f)
            {
                mBoolOutputDelegate(true);
            }
            else
            {
                mBoolOutputDelegate(false);
            }
        }
        else if (mOutputPropertyType == typeof(int))
        {
            // The cast truncates toward zero: 2.9 gives 2, and -2.9 gives -2.
            mIntOutputDelegate((int)data);
        }
    }

    public void SetData(string data)
    {
        // String and bool data reach only targets of the same type; any other target ignores them.
        if (mOutputPropertyType == typeof(System.String))
        {
            mStringOutputDelegate(data.ToString() + prefix);
        }
    }

    public void SetData(bool data)
    {
        if (mOutputPropertyType == typeof(bool))
        {
            mBoolOutputDelegate(data);
        }
    }

    public void SetData()
    {
        if(mVoidOutputDelegate != null)
            mVoidOutputDelegate();
    }
}
